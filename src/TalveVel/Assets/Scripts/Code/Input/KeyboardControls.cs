/*
 * Keyboard scheme: binds attack, action, swap and both axes by input name, leaving unleash empty
 * and therefore unbound.
 */
using UnityEngine;

public class KeyboardControls: ControlBase
{
    public KeyboardControls(isController condition)
    {
        _attackKey = "Attack";
        _actionKey = "Action";
        _swapKey = "Swap";
        _horrizontal = "Horizontal";
        _vertical = "Vertical";
        _unleash = string.Empty;

        // basicCondition stores the caller's controller predicate.
        basicCondition = condition;
    }

}
