/*
 * Ties LocalModel to Props_Details. GetBuilder supplies a new empty Props_Details, and GetBeanKey
 * keys each bean by PropID rather than ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Props_DetailsModelImpl : LocalModel<Props_Details, int>
	{

		public Props_DetailsModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Props_Details();
		}

		protected override int GetBeanKey(Props_Details bean)
		{
			return bean.PropID;
		}

	}
}
