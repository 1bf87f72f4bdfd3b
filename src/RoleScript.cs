using UnityEngine;
using ZFrame;
using LocalModels.Bean;
using EventTypeSpace;

public class RoleScript : MonoBehaviour
{

	/// <summary>
	/// Gets or sets the type of the role lock.
	/// </summary>
	/// <value>The type of the role lock.</value>
	public RoleLockType m_roleLockType;
	/// <summary>
	/// 绑定当前角色在数据表格里 的ID
	/// </summary>
	public int m_id;

	//绑定数据结构表格
	private Gift_Sheet1 gift;
	private Animator m_aniamtor;

	//解锁冰冻
	private GameObject m_ice;
	private GameObject m_iceBombEffect;

		
	/// <summary>
	/// 获取游戏数据模型.
	/// </summary>
	/// <returns>The game data module.</returns>
	public GameDataModule GetGameDataModule ()
	{
		return ZEntity<ZDataSystemController>.GetEntity ().GetDataModule<GameDataModule> (DataNames.GAME);
	}

	/// <summary>
	/// 刷新角色状态.
	/// </summary>
	public void ChangeRoleState ()
	{
		RoleLockType type = GetRoleLockType ();
		if(type != RoleLockType.Null){		//不是当日未解锁的, 也不是儿童解锁的
			ChangeRoleType (type);
		}
	}

	/// <summary>
	/// Gets the type of the role lock.
	/// </summary>
	/// <returns>The role lock type.</returns>
	public RoleLockType GetRoleLockType(){
		RoleLockType lockType = RoleLockType.Null;

		//儿童
		if(m_id == 1){
			return lockType;
		}

		Gift_Sheet1 giftData = GetGameDataModule().GetGiftDataById(m_id);

		if(GetGameDataModule().GetRoleUnlockIdList.Contains(m_id)){
			lockType = RoleLockType.Role_Unlocked;
		}else if(giftData.NeedStar <= GetGameDataModule().StarCount){
			lockType = RoleLockType.Role_CanUnlock;
		}else{
			lockType = RoleLockType.Role_Lock;
		}

		return lockType;
	}

	/// <summary>
	/// Sets the data identifier.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void setDataId (int id) {
		m_aniamtor = this.gameObject.GetComponentInChildren<Animator> ();
		m_id = id;
		gift = GetGameDataModule ().GetGiftDataById (id);		//同步表格id同步到角色预制
	}

	//保持播放规则
	private void RolePlayAni(string _aniName){
		if (m_aniamtor != null) {
			m_aniamtor.Play(_aniName, 0, 0);
		}
	}

	/// <summary>
	/// Changes the type of the role.
	/// </summary>
	/// <param name="locktype">Locktype.</param>
	public void ChangeRoleType (RoleLockType locktype) {
		m_roleLockType = locktype;
		if(locktype == RoleLockType.Role_Unlocked){
			RolePlayAni("idle");
			if(m_ice != null){
				Destroy(m_ice);
			}
		}
	}
	
	/// <summary>
	/// 当选择更改角色.
	/// </summary>
	public void SelectedRole () {
		if(m_roleLockType == RoleLockType.Role_CanUnlock){
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_SHOW_NEXTUNLOCKED_ROLE, gift));
		}else if(m_roleLockType == RoleLockType.Role_Unlocked){
			RolePlayAni("idle");
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_SHOW_UNLOCKED, gift));
		}else if(m_roleLockType == RoleLockType.Role_TommorrowUnlock){
			RolePlayAni("idle");
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_SHOW_UNLOCKED, gift));
		}else if(m_roleLockType == RoleLockType.Role_ShowLock){
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_SHOW_UNLOCKED, gift));
		}else if(m_roleLockType == RoleLockType.Role_Lock){
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_SHOW_LOCKED, gift));
		}
	}

	/// <summary>
	/// 当选择取消当前角色.
	/// </summary>
	public void UnSelectedHandler () {
	}
}
