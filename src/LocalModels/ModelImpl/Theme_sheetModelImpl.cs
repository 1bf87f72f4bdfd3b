/*
 * Ties LocalModel to Theme_sheet. GetBuilder supplies a new empty Theme_sheet, and GetBeanKey keys
 * each bean by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Theme_sheetModelImpl : LocalModel<Theme_sheet, int>
	{

		public Theme_sheetModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Theme_sheet();
		}

		protected override int GetBeanKey(Theme_sheet bean)
		{
			return bean.ID;
		}

	}
}
