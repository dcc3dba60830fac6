using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the input axes into the character's buttons each frame. A button's hold time counts from
/// 0 on the frame it is pressed and goes back to 0 when it is released.
/// </summary>
public class InputManager : Singleton<InputManager> {

	public static bool A_CLICKED;
	public static bool B_CLICKED;
	public static bool LEFT_CLICKED;
	public static bool RIGHT_CLICKED;
	public static bool DOWN_CLICKED;

	public List<InputAxisState> inputs = new List<InputAxisState>();

	private ButtonState[] _buttons = { new ButtonState(), new ButtonState(), new ButtonState(), new ButtonState(), new ButtonState() };

	void Update () {
		bool[] pressed = new bool[_buttons.Length];
		foreach (InputAxisState input in inputs) {
			if (input.value)
				pressed[(int)input.button] = true;
		}
		for (int i = 0; i < _buttons.Length; i++) {
			_buttons[i].holdTime = pressed[i] && _buttons[i].value ? _buttons[i].holdTime + Time.deltaTime : 0f;
			_buttons[i].value = pressed[i];
		}
		A_CLICKED = _buttons[(int)Buttons.A].value;
		B_CLICKED = _buttons[(int)Buttons.B].value;
		LEFT_CLICKED = _buttons[(int)Buttons.Left].value;
		RIGHT_CLICKED = _buttons[(int)Buttons.Right].value;
		DOWN_CLICKED = _buttons[(int)Buttons.Down].value;
	}

	public float GetButtonHoldTime(Buttons button) {
		return _buttons[(int)button].holdTime;
	}
}
