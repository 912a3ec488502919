/// <summary>
/// The bull's animator as the head hitter looks it up; one component answers both lookups.
/// </summary>
public class BullAnimator1 : BullAnimator
{
}
