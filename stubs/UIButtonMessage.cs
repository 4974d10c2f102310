// Stand-in for NGUI's UIButtonMessage: only its Trigger enum, which button callbacks are handed.
public class UIButtonMessage
{
	public enum Trigger { OnClick }
}
