using System;

/// <summary>
/// Each value is a distinct bit, so types or selection options can be combined with | and tested
/// with &amp;.
/// </summary>
public class Constants  {
	// Exercise types
	public const int EXTYPE_SIT = 0x01;
	public const int EXTYPE_STAND = 0x02;
    public const int EXTYPE_RUBBERBAND = 0x04;   // Diagonal rubberband stretching
    public const int EXTYPE_STICK = 0x08;   // Grasping the stick
    public const int EXTYPE_MENTAL = 0x10;  // Mental exercise

    // Random selection: selecting an exercise to change
    public const int RANDOM_FAVOURITES = 0x01;
    public const int RANDOM_GROUPS = 0x02;
    public const int RANDOM_SITTING = 0x04;
    public const int RANDOM_STANDING = 0x08;
    public const int RANDOM_BODY_GROUPS = 0x10;
}
