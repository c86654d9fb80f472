using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Adds fields to a form; AddAuthKey signs every field added so far ("key=value&..." in order)
/// with HMAC-SHA256 under the given key and adds the lowercase hex as "auth".
/// </summary>
public class AuthWWWFrom
{
	private WWWForm form;
	private StringBuilder signed = new StringBuilder();

	public AuthWWWFrom(WWWForm form)
	{
		this.form = form;
	}

	public void Populate()
	{
		SessionHandler.Init();
		Add("clientId", SessionHandler.clientId);
		Add("sessionId", SessionHandler.sessionId);
	}

	public void Add(string key, int value)
	{
		Add(key, value.ToString());
	}

	public void Add(string key, string value)
	{
		form.AddField(key, value);
		if (signed.Length > 0)
		{
			signed.Append('&');
		}
		signed.Append(key).Append('=').Append(value);
	}

	public void AddAuthKey(string key)
	{
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
		{
			byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(signed.ToString()));
			form.AddField("auth", BitConverter.ToString(hash).Replace("-", string.Empty).ToLower());
		}
	}
}
