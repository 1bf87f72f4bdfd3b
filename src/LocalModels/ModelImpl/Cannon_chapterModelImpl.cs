/*
 * Binds Cannon_chapter to LocalModel: a fresh Cannon_chapter names the table file and builds rows,
 * and each row is keyed by its ID.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_chapterModelImpl : LocalModel<Cannon_chapter, int>
	{

		public Cannon_chapterModelImpl() : base()
		{
		}
		
		protected override BeanBuilder GetBuilder()
		{
			return new Cannon_chapter();
		}

		protected override int GetBeanKey(Cannon_chapter bean)
		{
			return bean.ID;
		}

	}
}
