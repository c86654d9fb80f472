/*
 * Sets up the overlay client in Awake from the project id, instance id and key held in
 * GameSettings.instance's build settings, then initialises the overlay and registers its menu
 * buttons.
 */
using UnityEngine;
using DallenexAPI;

public class AwakeDallenex : MonoBehaviour
{
	void Awake ()
	{
		DallenexAPI.DallenexClientAPI.Init(GameSettings.instance.buildSettings.dallenex.projectId, GameSettings.instance.buildSettings.dallenex.instanceId, GameSettings.instance.buildSettings.dallenex.key);
		
		// The overlay is initialised with its extension before any buttons are added to it.
		DallenexOverlay.Init(new JungleJoeExtension());
		
		// Each button pairs a view type with an icon from the DallenexGeekSprites collection; the
		// welcome view shows while logged out, the other five only after login.
		DallenexOverlay.AddButton<DallenexOverlayWelcomeView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Home"), DallenexMenu.ButtonType.ShowOnLogout);
		DallenexOverlay.AddButton<DallenexOverlayPvPView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Friends"), DallenexMenu.ButtonType.ShowOnLogin);
		DallenexOverlay.AddButton<DallenexOverlayFacebookLeaderboardView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Leaderboard"), DallenexMenu.ButtonType.ShowOnLogin);
		DallenexOverlay.AddButton<DallenexOverlayChallengeView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Challenge"), DallenexMenu.ButtonType.ShowOnLogin);
		DallenexOverlay.AddButton<DallenexOverlayLeaderboardView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Leaderboard_World"), DallenexMenu.ButtonType.ShowOnLogin);
		DallenexOverlay.AddButton<DallenexOverlayAccountView>(new GeekSpriteReference("DallenexGeekSprites", "Icon_Account"), DallenexMenu.ButtonType.ShowOnLogin);
		
	}
}
