/*
 * Picks the next state at random by weight. Init turns each state's chance into a cumulative
 * range, and DoBefore rolls a number and changes to the state whose range contains it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DecisionState : State
{
    private class PctRange
    {
        public PctRange(Int32 _min, Int32 _max)
        {
            min = _min;
            max = _max;
        }

        public float min;
        public float max;
    }

    private Int32 _rangeIndex;

    Dictionary<string, PctRange> _stateOrder = new Dictionary<string, PctRange>();

    public DecisionState()
    {
    }

    public void Init(StateMachine fsm, Dictionary<string, int> statesAndChances)
    {
        base.Init(fsm);

        //Fill the dictionary
        if (statesAndChances != null)
        {
            foreach (KeyValuePair<string, int> sAndC in statesAndChances)
            {
                // Ranges are laid end to end in the dictionary's enumeration order; {"Walk": 40,
                // "Attack": 60} gives Walk 0 to 40 and Attack 40 to 100.
                _stateOrder.Add(sAndC.Key, new PctRange(_rangeIndex, _rangeIndex + sAndC.Value));
                _rangeIndex += sAndC.Value;
            }
        }
    }

    public override void DoBefore()
    {
        // The int overload excludes the upper bound, so rolls run from 0 to 100. With the example
        // above, a roll of 25 picks Walk. If the chances add up to less than 100, a roll above the
        // total matches nothing and the state is left unchanged.
        int num = UnityEngine.Random.Range(0, 101);

        foreach (KeyValuePair<string, PctRange> pair in _stateOrder)
        {
            var range = pair.Value;

            if (num >= range.min && num <= range.max)
            {
                ChangeState(pair.Key);
            }
        }
    }

    public override void UpdateState(float deltaTime)
    {

    }

    public override void DoAfter()
    {

    }
}
