// Stands in for KEngine's KAsync under its bare name, for files that call KAsync.Start() without
// `using KEngine;` (the static factories are reached through the base class).
public class KAsync : KEngine.KAsync
{
    private KAsync()
    {
    }
}
