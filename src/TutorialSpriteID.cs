/// <summary>
/// Thirteen string keys under the TutorialSprite prefix; unlike the rider classes, the text after
/// the slash starts in lower case, as in tutorialBoost, so a field name and its value differ by
/// more than a prefix. The fields are static but not readonly, so code anywhere may replace a
/// value, and every later reader then sees the new string.
/// </summary>
public class TutorialSpriteID
{
    public static string BIKERSTATIC = "TutorialSprite/bikerStatic";
    public static string BIKERSTATICWHEEL = "TutorialSprite/bikerStaticWheel";
    public static string SLAMTUTORIAL01 = "TutorialSprite/slamTutorial01";
    public static string SLAMTUTORIAL02 = "TutorialSprite/slamTutorial02";
    public static string TUTORIALBOOST = "TutorialSprite/tutorialBoost";
    public static string TUTORIALENERGYCAN = "TutorialSprite/tutorialEnergyCan";
    public static string TUTORIALLOBBY = "TutorialSprite/tutorialLobby";
    public static string TUTORIALPHONEFRAME = "TutorialSprite/tutorialPhoneFrame";
    public static string TUTORIALPHONETHUMB01 = "TutorialSprite/tutorialPhoneThumb01";
    public static string TUTORIALPHONETHUMB02 = "TutorialSprite/tutorialPhoneThumb02";
    public static string TUTORIALPHONEVRBACKGROUND = "TutorialSprite/tutorialPhoneVRBackground";
    public static string TUTORIALSLAM = "TutorialSprite/tutorialSlam";
    public static string TUTORIALSPRING = "TutorialSprite/tutorialSpring";
}
