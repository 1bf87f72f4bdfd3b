/*
 * Draws an aiming line of marker effects along the player's up direction and cuts or bends it at
 * obstacles. Work happens only while the static BuffListen is true. The first such update builds
 * the markers and helper transforms; each later update raycasts, hides markers past a cannon or
 * wall, or re-lays them along a reflected direction at a reflex obstacle. RegisterBuff loads the
 * prefab and sizes the array, and cancellation destroys what the updates created.
 */
using UnityEngine;

public class BuffLine : BuffBase
{
    /// <summary>
    /// Shared across instances; cancellation sets it back to false.
    /// </summary>
    public static bool BuffListen = false;

    //point
    Transform cachedTrans;
    GameObject linePrefab;
    LineItem[] lineObjArray;
    int lineObjArrayLength;
    bool isInit;

    ZSBoomAbstract cannonScript;
    ObstacleWall obstacleWallScript;
    ObstacleReflex reflexScript;
    
    RaycastHit[] rayHits;
    Transform lineOneObj;
    bool isObstacle;
    bool isReflex;
    Transform emptyPointObj;
    Transform lineDirReflexObj;

    //line
    float lineDistance = 4.5f;
    float lineInterval = 0.75f;
    Vector3 lineDir = Vector3.zero;

    public class LineItem
    {
        public int ID;
        public GameObject LineObj;
        public Transform LineTrans;
        public ParticleSystem LineParticle;
        public void SetMesh(bool value)
        {
            LineObj.SetActive(value);
        }
    }

    public void SetLineItemAllMesh(bool value)
    {
        for (int i = 0; i < lineObjArray.Length; i++)
        {
            lineObjArray[i].SetMesh(value);
            lineObjArray[i].LineTrans.eulerAngles = cachedTrans.eulerAngles;
        }
    }

    public override void Initialization(float mAdditionalTime)
    {
        base.Initialization(mAdditionalTime);
        buffType = BuffType.Line;
        propType = PropObstacleType.Line;
        propProbability = (float)(5.0 / 1000);
        // The duration is fixed at 1000 seconds and is not extended by the additional-time
        // argument.
        max_BuffTime = 1000;
        buffTime = max_BuffTime;
		buffIcon="";
		buffIcon_bg="";
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "2");

    }

    public override void OnUpdateBuff()
    {
        base.OnUpdateBuff();
		if (!BuffListen) {
			return;
		}
        // Lazy setup: markers are parented to the player's animator object so that they follow it.
        if (cachedTrans == null && isInit == false)
        {
            var playerObj = PlayerController.instance.GetAniamtor.gameObject;
            cachedTrans = playerObj.transform;
            for (int i = 0; i < lineObjArray.Length; i++)
            {
                LineItem lineItem = new LineItem();
                GameObject lineObj = GameObject.Instantiate(linePrefab);
                lineObj.transform.parent = cachedTrans;
                lineItem.ID = i;
                lineItem.LineObj = lineObj;
                lineItem.LineTrans = lineObj.transform;
                lineItem.LineParticle = lineObj.GetComponentInChildren<ParticleSystem>();
                lineObjArray[i] = lineItem;
            }
            emptyPointObj = new GameObject("emptyPointObj").transform;
            lineDirReflexObj = new GameObject("lineDirReflexObj").transform;
            isInit = true;
        }
        // In any player state other than Normal, the line is hidden and no raycast runs.
        if (PlayerController.instance.m_playerType != PlayerType.Normal)
        {
            SetLineItemAllMesh(false);
            return;
        }
        // Markers start 1.0 unit out (0.2*5) and are spaced 0.75 apart; with 6 markers they sit at
        // 1.0, 1.75, 2.5, 3.25, 4.0 and 4.75.
        lineDir = cachedTrans.up;
        for (int i = 0; i < lineObjArrayLength; i++)
        {
            if (i == 0)
            {
                lineObjArray[i].LineTrans.position = cachedTrans.position + lineDir * 0.2f * 5;
            }
            else
            {
                float distance = i * lineInterval;
                lineObjArray[i].LineTrans.position = lineObjArray[0].LineTrans.position + lineDir * distance;
            }
            
        }

        lineOneObj = lineObjArray[0].LineTrans;
        Ray ray = new Ray(cachedTrans.position, lineDir);
        rayHits = Physics.RaycastAll(ray, lineDistance);
        // RaycastAll returns hits in no set order, so they are sorted nearest first and the loop
        // stops at the nearest qualifying obstacle.
        System.Array.Sort(rayHits, (a, b) => a.distance.CompareTo(b.distance));
        if (rayHits.Length > 0)
        {
            for (int i = 0; i < rayHits.Length; i++)
            {
                //獲取障礙點的相關信息
                emptyPointObj.position = rayHits[i].point;//障礙點座標
                emptyPointObj.right = rayHits[i].normal;//障礙點垂直座標
                lineDirReflexObj.position = rayHits[i].point;//線最後獲取座標

                cannonScript = rayHits[i].transform.GetComponentInParent<ZSBoomAbstract>();
                obstacleWallScript = rayHits[i].transform.GetComponentInParent<ObstacleWall>();
                reflexScript = rayHits[i].transform.GetComponentInParent<ObstacleReflex>();

                // Cannons and walls block the line; reflex obstacles bend it. Hits on other
                // objects are passed over.
                if (cannonScript != null || obstacleWallScript != null)
                {
                    isObstacle = true;
                    isReflex = false;
                    break;
                }
                if (reflexScript != null)
                {
                    isObstacle = true;
                    isReflex = true;
                    break;
                }
            }
            if (isObstacle )
            {
                float distanceMask = Vector3.Distance(lineOneObj.position, emptyPointObj.position);
                // Distance is measured from the first marker. A hit 2.5 units from the player
                // gives 1.5, so indexMask is 2: markers 0 to 2 stay visible and the rest are
                // hidden. At 4.5 or beyond, visibility is left as it was the previous frame.
                if (distanceMask < lineDistance)
                {
                    //計算要阻斷的開始指示器
                    int indexMask = (int)(distanceMask / lineInterval);
                    //計算要反彈的結束指示器
                    int indexMaskEnd = lineObjArrayLength - indexMask;

                    if (isReflex)//反射
                    {
                        //計算反彈的角度
                        float angleReflex = 180 - Vector3.Angle(lineDir, emptyPointObj.right);
                        // emptyPointObj's right axis is the surface normal; the reflected frame is
                        // that normal frame turned about z by 180 minus the angle between the line
                        // and the normal.
                        lineDirReflexObj.eulerAngles = emptyPointObj.eulerAngles + Vector3.forward * angleReflex;
                        // If that turn leaves the reflected direction pointing straight back along
                        // the line, the opposite turn is used.
                        if (Mathf.Approximately(Vector3.Dot(lineDir, lineDirReflexObj.right),-1))
                            lineDirReflexObj.eulerAngles = emptyPointObj.eulerAngles + Vector3.back * angleReflex;
                        int reflectStep = 0;
                        SetLineItemAllMesh(true);
                        // From the hit marker on, markers restart 0.1 past the hit point and step
                        // 0.75 along the reflected direction. The z rotation is remapped by -(90 -
                        // z) to fit the prefab's orientation.
                        for (int i = indexMask; i < lineObjArrayLength; i++)
                        {
                            if (i == indexMask)
                            {
                                //障礙點座標，方向對應障礙點垂直
                                lineObjArray[i].LineTrans.position = emptyPointObj.position + lineDirReflexObj.right * 0.1f;
                                lineObjArray[i].LineTrans.eulerAngles = lineDirReflexObj.eulerAngles;
                                lineObjArray[i].LineTrans.eulerAngles = new Vector3(lineObjArray[i].LineTrans.eulerAngles.x, lineObjArray[i].LineTrans.eulerAngles.y, -(90 - lineObjArray[i].LineTrans.eulerAngles.z));
                            }
                            else if (i > indexMask)
                            {
                                //障礙的最低座標是與生成的障礙座標做計算，這個間隔以指定方向進行擴增
                                lineObjArray[i].LineTrans.position = lineObjArray[indexMask].LineTrans.position + lineDirReflexObj.right * reflectStep * lineInterval;
                                lineObjArray[i].LineTrans.eulerAngles = lineDirReflexObj.eulerAngles;
                                lineObjArray[i].LineTrans.eulerAngles = new Vector3(lineObjArray[i].LineTrans.eulerAngles.x, lineObjArray[i].LineTrans.eulerAngles.y, -(90 - lineObjArray[i].LineTrans.eulerAngles.z));
                            }
                            reflectStep++;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < lineObjArray.Length; i++)
                        {
                            lineObjArray[i].SetMesh(i <= indexMask ? true : false);
                            lineObjArray[i].LineTrans.eulerAngles = cachedTrans.eulerAngles;
                        }
                    }

                }
            }
            else
            {
                SetLineItemAllMesh(true);
            }
            // isReflex is not reset here; it is set again whenever a qualifying obstacle is found.
            isObstacle = false;
        }
        else
        {
            SetLineItemAllMesh(true);
        }
    }


    
    public override void RefreshTime()
    {
        base.RefreshTime();
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();

        linePrefab = LoadManager.Load<GameObject>("Prefabs/GameEffect/Eff_fuzhuxian");
        // RoundToInt(4.5/0.95) = 5 plus RoundToInt(1) = 1, giving 6 markers.
        lineObjArrayLength = Mathf.RoundToInt(lineDistance / (lineInterval + 0.2f)) + Mathf.RoundToInt(lineDistance / 4.5f);
        lineObjArray = new LineItem[lineObjArrayLength];
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
		BuffListen = false;
        // the helpers exist only once an update has made them
        if (isInit)
        {
            GameObject.Destroy(lineDirReflexObj.gameObject);
            GameObject.Destroy(emptyPointObj.gameObject);
            for (int i = 0; i < lineObjArray.Length; i++)
            {
                GameObject.Destroy(lineObjArray[i].LineObj);
            }
        }
		// Dropping the array after the markers are destroyed means a later update would fail if
		// BuffListen were set again.
		lineObjArray=null;
    }
}
