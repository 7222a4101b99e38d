/*
 * Two quality levels with fixed values: Mobile is 0 and Standard is 1.
 */
namespace AmplifyColor {
	public enum Quality {
		Mobile = 0,
		Standard = 1,
	}
}
