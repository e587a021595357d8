//Tells whether a set of controls is the one in use
public delegate bool isController();

//The input names a set of controls reads the player's actions from
public abstract class ControlBase
{
    protected string _attackKey;
    protected string _actionKey;
    protected string _swapKey;
    protected string _horrizontal;
    protected string _vertical;
    protected string _unleash;

    protected isController basicCondition;

    public string Attack
    {
        get { return _attackKey; }
    }

    public string Action
    {
        get { return _actionKey; }
    }

    public string Swap
    {
        get { return _swapKey; }
    }

    public string Horizontal
    {
        get { return _horrizontal; }
    }

    public string Vertical
    {
        get { return _vertical; }
    }

    public string Unleash
    {
        get { return _unleash; }
    }

    public bool IsInUse
    {
        get { return basicCondition != null && basicCondition(); }
    }
}
