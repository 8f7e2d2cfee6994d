/// <summary>
/// Dialog themes with implicit values 0 to 4 in declaration order, so reordering them changes their
/// numbers.
/// </summary>
public enum AndroidDialogTheme {
		ThemeDeviceDefaultDark,
		ThemeDeviceDefaultLight,
		ThemeHoloDark,
		ThemeHoloLight,
		ThemeTraditional
}
