/*
 * Registry of data modules keyed by each module's GetName string; adding a module also registers
 * its events with the shared ZEventManager, and a lookup casts the stored entry to the requested
 * type.
 */
using UnityEngine;

public class ZDataSystemController : RegisterAble<string, IZDataInterface>
{
	public T GetDataModule<T>(string _dataname) where T : IZDataInterface
	{

		return (T)GetByKey (_dataname);
	}
	
	public void AddDataSystem(IZDataInterface _datasystem)
	{
				Register (_datasystem.GetName (), _datasystem);

				_datasystem.RegisterEvents (ZEntity<ZEventManager>.GetEntity());

	}
	public  void test()
	{
	}
	
	public void RemoveDataSystem(IZDataInterface _datasystem)
	{
				UnRegister (_datasystem.GetName ());
	}
}
