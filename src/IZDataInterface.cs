/// <summary>
/// A data module, kept by ZDataSystemController under its name.
/// </summary>
public interface IZDataInterface
{
    string GetName();

    void RegisterEvents(ZEventManager eventSystem);
}
