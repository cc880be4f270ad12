// Stand-in for the NGUI 2.x UI plug-in: the root, the widgets (labels, sprites) and the simple controls.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	public string text = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
}

public class UISprite : UIWidget
{
}

public class UISlicedSprite : UISprite
{
}

public class UIButton : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	// A click (from UICamera) on the checkbox ticks or unticks it.
	void OnClick()
	{
		isChecked = !isChecked;
	}
}
