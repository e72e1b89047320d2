// Replaces the UI kit's (EZ GUI) UIProgressBar: a bar filled to Value (0..1).
public class UIProgressBar : AutoSpriteControlBase
{
	float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = System.Math.Clamp(value, 0f, 1f); }
	}
}
