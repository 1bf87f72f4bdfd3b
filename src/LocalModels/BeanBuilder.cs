/**
 * 本地模型数据
 **/
namespace LocalModels
{
    /**
     * 模型解析创建器才基类
     */
    public interface BeanBuilder
    {
        /**
         * 创建本地模型
         * @return 模型实例
         */
        LocalBean createBean();

        /**
         * 模型对应XML文件名
         * @return XML文件名
         */
        string GetFilename();
    }
}
