// Stand-in for Daikon Forge GUI: the controls' state that the game sets and reads; nothing is drawn.
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public bool IsVisible = true;
	public Vector3 Position;
	public Color Color = Color.white;
}

public class dfLabel : dfControl
{
	public string Text = "";
}

public class dfProgressBar : dfControl
{
	public float Value;
	public float MaxValue = 1;
}

/// <summary>A font asset; only its type is used.</summary>
public class dfFontBase { }
