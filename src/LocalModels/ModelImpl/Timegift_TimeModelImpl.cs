/*
 * Table model for Timegift_Time rows; it supplies new Timegift_Time beans as builders and keys
 * each row by its int ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Timegift_TimeModelImpl : LocalModel<Timegift_Time, int>
	{

		public Timegift_TimeModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Timegift_Time();
		}

		protected override int GetBeanKey(Timegift_Time bean)
		{
			return bean.ID;
		}

	}
}
