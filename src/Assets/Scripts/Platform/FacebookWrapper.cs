// GameManager only keeps an instance; the Facebook calls go through FacebookManager.
public class FacebookWrapper
{
}
