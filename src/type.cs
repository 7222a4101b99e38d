/// <summary>
/// Two members with fixed values, Image as 0 and Text as 1, so a default value reads as Image.
/// </summary>
public enum type {
	Image = 0,
	Text = 1,
}
