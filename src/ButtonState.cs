/*
 * ButtonState pairs a pressed flag with a hold time; InputAxisState reads a named Unity input axis
 * each time value is read and reports true when the reading is above or below offValue, per
 * condition.
 */
using UnityEngine;
using System;

public class ButtonState
{
    public bool value;
    public float holdTime;
}

[Serializable]
public class InputAxisState
{
    public string axisName;
    public float offValue;
    public Buttons button;
    public Condition condition;

    public bool value
    {
        get
        {
            var axisValue = Input.GetAxis(axisName);
            switch (condition)
            {
                case Condition.GreaterThan:
                    return axisValue > offValue;
                case Condition.LessThan:
                    return axisValue < offValue;
                default:
                    return false;
            }
        }
    }
}
