/// <summary>
/// A callback with no arguments, e.g. the success callback of a rewarded ad.
/// </summary>
public delegate void VoidCallback();
