/*
 * Ties LocalModel to Language_ComparisonTable. GetBuilder supplies a new empty
 * Language_ComparisonTable, and GetBeanKey keys each bean by its int ID, so two rows with one ID
 * share a key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Language_ComparisonTableModelImpl : LocalModel<Language_ComparisonTable, int>
	{

		public Language_ComparisonTableModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Language_ComparisonTable();
		}

		protected override int GetBeanKey(Language_ComparisonTable bean)
		{
			return bean.ID;
		}

	}
}
