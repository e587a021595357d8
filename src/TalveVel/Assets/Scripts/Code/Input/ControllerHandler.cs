//Picks the controls the player is using: a gamepad when one is connected, the on-screen controls otherwise
public static class ControllerHandler
{
    public static bool gamepadEnabled;

    private static ControlBase gamepadControls = new KeyboardControls(Utilities.hasGamepadConnected);
    private static ControlBase virtualControls = new VirtualControls(delegate { return !Utilities.hasGamepadConnected(); });

    public static ControlBase currentController
    {
        get
        {
            gamepadEnabled = gamepadControls.IsInUse;

            if (gamepadEnabled)
            {
                return gamepadControls;
            }

            return virtualControls;
        }
    }
}
