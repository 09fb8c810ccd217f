/// <summary>
/// Sends the game's analytics events, each named after the method that sends it.
/// </summary>
public class UmengManager
{
    /// <summary>
    /// One shared instance; the class keeps no state, so each call only forwards an event.
    /// </summary>
    public static readonly UmengManager Instance = new UmengManager();

    /// <summary>
    /// Each method sends an event id equal to its own name through nameof, so Collect1Unclock sends
    /// "Collect1Unclock"; renaming a method changes the id the analytics side receives.
    /// </summary>
    public void Collect1Unclock() { Umeng.Analytics.Event(nameof(Collect1Unclock)); }
    public void Collect2Unclock() { Umeng.Analytics.Event(nameof(Collect2Unclock)); }
    public void Collect3Unclock() { Umeng.Analytics.Event(nameof(Collect3Unclock)); }
    public void Collect4Unclock() { Umeng.Analytics.Event(nameof(Collect4Unclock)); }
    public void Collect5Unclock() { Umeng.Analytics.Event(nameof(Collect5Unclock)); }
    public void Collect6Unclock() { Umeng.Analytics.Event(nameof(Collect6Unclock)); }
    public void Collect7Unclock() { Umeng.Analytics.Event(nameof(Collect7Unclock)); }
    public void Collect8Unclock() { Umeng.Analytics.Event(nameof(Collect8Unclock)); }
    public void Collect9Unclock() { Umeng.Analytics.Event(nameof(Collect9Unclock)); }
    /// <summary>
    /// The continue and treble-star events come in pairs, one sent on the click and one on success,
    /// each under its own method name.
    /// </summary>
    public void ResurgenceButton() { Umeng.Analytics.Event(nameof(ResurgenceButton)); }
    public void ResurgenceComplete() { Umeng.Analytics.Event(nameof(ResurgenceComplete)); }
    public void TrebleStarClick() { Umeng.Analytics.Event(nameof(TrebleStarClick)); }
    public void TrebleStarSucceed() { Umeng.Analytics.Event(nameof(TrebleStarSucceed)); }
    public void CommonStarSucceed() { Umeng.Analytics.Event(nameof(CommonStarSucceed)); }
    public void CharactorUIOpen() { Umeng.Analytics.Event(nameof(CharactorUIOpen)); }
}
