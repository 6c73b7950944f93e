public enum HeartButtonBehaviour
{
	Send,
	Receive
}
