/// <summary>
/// A rod without a collider: it never takes the role, so it ignores SwitchBoomType.
/// </summary>
public class BoomRod : ZSBoomAbstract
{
    public override void ResetData()
    {
    }

    public override void BoomPerformance()
    {
    }

    public override void StopPlay()
    {
    }

    public override float GetCurrentAngle()
    {
        return 0;
    }

    public override void SetCurrentAngle(float angle)
    {
    }
}
