/// <summary>
/// The screen shapes the game tells apart; 16:9 is the default.
/// </summary>
public enum AspectRatio {
	Sixteen_Nine = 0,
	Sixteen_Ten,
	Four_Three,
	Other
}
