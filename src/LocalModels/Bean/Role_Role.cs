/*
 * One role row. Ints such as starMax and starDefault parse with invariant culture, while
 * skillNormal_ID and skillNormal_DefLevel stay raw strings; a blank int cell reads 0 and a blank
 * string reads null.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// 角色: role definitions
    /// </summary>
    public class Role_Role : LocalBean, BeanBuilder
    {
        public int ID;
        public string audio_Die;
        public string icon;
        public int roleName;
        public int starMax;
        public int starDefault;
        public int pieceNum;
        public int defaultUnlocking;
        public int unLock_skillSpecial_Star;
        public int skillSpecial;
        public string skillNormal_ID;
        public string skillNormal_DefLevel;
        public int roleType;

        public LocalBean createBean()
        {
            return new Role_Role();
        }

        public string GetFilename()
        {
            return "Role_Role";
        }
    }
}
