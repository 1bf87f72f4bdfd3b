/*
 * Hands this object back to PoolManager's poolEffect through DoDeSpawn in OnPlayerDeath, but only
 * while the object is active. Awake adds an OnPlayerDeath listener entry on EventDispatcher and
 * OnDestroy removes the same entry, so the two calls stay paired.
 */
using UnityEngine;

public class DespawnEffectPlayerDeath : MonoBehaviour
    {
        public DespawnEffectPlayerDeath()
        {
        }

		void Awake()
        {
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath);
        }
		void OnDestroy()
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath);
        }

        #region Event Handlers
		private void OnPlayerDeath(object mValue)
        {
            if (this.gameObject.activeSelf)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(this.transform);
            }
        }
        #endregion
}
