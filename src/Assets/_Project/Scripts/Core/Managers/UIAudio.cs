// The interface sounds; SoundManager.uiAudios holds one clip per value, in this order.
public enum UIAudio
{
    General,
    Negative,
    Positive,
    Popup,
    Buy,
    SwitchWeapon
}
