public enum ShopItemType
{
    /// <summary>
    /// none is 0, which makes default(ShopItemType) mean no item slot.
    /// </summary>
    none,
    body,
    hair,
    eyebrow,
    eyes,
    mouth,
    eyeDecoration,
    facialDecoration,
    clothes,
    leftHandProp,
    rightHandProp,
    shoes,
    pet,
    decoration,
    miniBackground,
    ground,
    weather,
    background
}
