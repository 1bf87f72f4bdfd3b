namespace LocalModels.Bean
{
    /// <summary>
    /// 角色升星: pieces and skill caps per role type and star
    /// </summary>
    public class Role_LevelUP : LocalBean, BeanBuilder
    {
        public int ID;
        public int roleType;
        public int roleStar;
        public int pieceNum;
        public string skill_CurrHighest;
        public string skill_Highest;

        public LocalBean createBean()
        {
            return new Role_LevelUP();
        }

        public string GetFilename()
        {
            return "Role_LevelUP";
        }
    }
}
