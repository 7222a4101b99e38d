/*
 * Declares four option enums with fixed integer values: outline mode, preset, quality and
 * BEAUTIFY_TMO.
 */
namespace BeautifyEffect {
	public enum BEAUTIFY_OUTLINE_MODE {
		Depth = 0,
		Sobel = 1,
	}

	public enum BEAUTIFY_PRESET {
		Soft = 10,
		Medium = 20,
		Strong = 30,
		Exaggerated = 40,
		/// <summary>
		/// Custom is 999, set well apart from the presets, which step by ten.
		/// </summary>
		Custom = 999,
	}

	public enum BEAUTIFY_QUALITY {
		BestQuality = 0,
		BestPerformance = 1,
		Basic = 2,
	}

	public enum BEAUTIFY_TMO {
		Linear = 0,
		ACES = 10,
	}
}
