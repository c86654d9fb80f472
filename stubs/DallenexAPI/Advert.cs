// Stand-in for the Dallenex online service SDK's overlay advert (no overlay UI): a type only.
public class Advert
{
}
