public enum TextFontType
{
    /// <summary>
    /// The values are implicit from 0. _EnDefaultFont is the default. The underscore prefix lets
    /// names that start with a digit, such as _123MARKER, be valid identifiers.
    /// </summary>
    _EnDefaultFont,
    _ChDefaultFont,
    _123MARKER,
    _BRADBUNR,
    _DigitalStripBB_Reg,
    _Roboto_Regular,
    _times,
    _ZhanKuKuaiLeTi2016
}
