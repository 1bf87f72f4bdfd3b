/*
 * Casts a ray along this object's up axis from its own position and, when the hit collider has an
 * ObstacleReflex in its parents, records the hit point and normal in two helper transforms created
 * in Start. Each later SetReflexObj call runs CheckReflex until the object is within 0.35 units of
 * that point. It then snaps the object into place, computes the reflected direction and passes the
 * reflex and direction transform to PlayerController. ClearReflexInfo must run before a new ray is
 * cast.
 */
using UnityEngine;
using LocalModels.Bean;

public class ReflexController : MonoBehaviour
{
	private RaycastHit hitInfo;
	public Transform emptyPointObj;
	public Transform dirReflexObj;
	private ObstacleReflex LastReflexScript; 		//上一个光路反射, 当长时间没接触碰撞, 再次碰撞时需要接触false
	private ObstacleReflex reflexScript;			//当前光路反射
	private bool isReflex;							//Raycast
	public static bool isReflexListen{			//监听碰撞, 当取钱时需要取消监听
		get;
		set;
	}
	private Transform lastPointTran;

	//发射位置
	void Start ()
	{
		emptyPointObj = new GameObject ("emptyPointObj").transform;
		dirReflexObj = new GameObject ("lineDirReflexObj").transform;
	
		isReflexListen = true;

		lastPointTran = transform;
	}

	public void mUpdate(){		//外部调用
	}

	//清楚碰撞标记, 再次碰撞为新碰撞
	public void ClearReflexInfo(){			//外部调用
		reflexScript = null;
	}
	
	//获得碰撞物体位置, 射线检查碰撞物体位置
	public void SetReflexObj(Transform startPoint = null){		//外部调用

		if(PlayerController.instance.m_playerType == PlayerType.BOSS || PlayerController.instance.m_playerType == PlayerType.DEATH){
			return;
		}

		if(!isReflexListen)
			return;

		// Once a target is stored, calls only check the approach and do not cast again until
		// ClearReflexInfo nulls reflexScript.
		if(reflexScript != null){
			CheckReflex();			//反射轮转动
			return;
		}
		//获取碰撞点,  和补位点
		Vector3 point = lastPointTran.position;

		if (Physics.Raycast (point, transform.up, out hitInfo, 100f)) {		//光线接触点
			reflexScript = hitInfo.transform.GetComponentInParent<ObstacleReflex>();			//存储当前碰撞点
			if(reflexScript != null){		//如果有此脚本
				emptyPointObj.position = hitInfo.point;					//emptyPointObj对象的上方向, 为包厢上的反射轮的右方向, 为撞击点
				emptyPointObj.right = hitInfo.normal;

				dirReflexObj.position = hitInfo.point;

				isReflex = true;
			}else{
				isReflex = false;
			}
			
		}else{
			isReflex = false;
		}
	}

	private void CheckReflex(){			//反射轮旋转, 子弹靠近碰撞点, 子弹位置强制矫正, 获取当前光线的方向, 产生方向光路
		if(isReflex && PlayerController.instance.m_playerType != PlayerType.BOSS && PlayerController.instance.m_playerType != PlayerType.DEATH){

			float dis = Vector3.Distance(transform.position, emptyPointObj.transform.position);

			// Clearing isReflex here means the snap and hand-off happen once per target.
			if(dis <= 0.35f){
				isReflex = false;

				transform.position = emptyPointObj.transform.position + transform.up * -0.23f;
				CaculateReflexVector3();
				PlayerController.instance.SetCurrentReflex(reflexScript, dirReflexObj);
			}
		}
	}

	//伪数据到反射轮的预估计距离
	public float GetLeftDis(){
		float dis = Vector3.Distance (transform.position, emptyPointObj.transform.position);
		// Distances in [0.5, 1) are halved: 0.8 gives 0.4, while 1.2 is returned as is; 2 is
		// returned whenever no target is tracked or listening is off.
		if (dis < 1 && dis >= 0.5f) {
			dis *= 0.5f;
		}
		return isReflex && isReflexListen ? dis : 2f;
	}

	void OnDestroy(){
		if(emptyPointObj != null){
			NGUITools.DestroyImmediate(emptyPointObj.gameObject);
		}
		if(dirReflexObj != null){
			NGUITools.DestroyImmediate(dirReflexObj.gameObject);
		}
	}

	//当接触到反射轮, 反射轮旋转时, 旋转逻辑计算
	private void CaculateReflexVector3(){		

		Vector3 dir = Vector3.zero;
		
		// Angle between the wheel's left axis and the direction from its centre to the hit point
		// picks the face. At 45° or less the left face is used, and at 135° or more the right
		// face. Otherwise the top or bottom face is chosen by height. For example, travelling
		// along (1,0,0) into the left face, with normal (-1,0,0), reflects to (-1,0,0).
		float angle = Vector3.Angle( -reflexScript.transform.right,  Vector3.Normalize(emptyPointObj.position - reflexScript.transform.position));
		//撞击到左侧
		if (angle <= 45f) {
			dir = -reflexScript.transform.right;
		} else if(angle >= 135f){
			dir = reflexScript.transform.right;
			//撞击反射轮左右
		}else if(emptyPointObj.position.y > reflexScript.transform.position.y){
			dir = reflexScript.transform.up;
		}else{
			dir = -reflexScript.transform.up;
		}

		Vector3 lineDir =  Vector3.Reflect(transform.up, dir);			//发射线与碰撞线反射出的方向
		dirReflexObj.up = lineDir;			//反射方向		光路方向为反射后的方向
	}
}
