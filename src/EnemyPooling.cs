using System.Collections.Generic;
using UnityEngine;

public class EnemyPooling : MonoBehaviour {

    [SerializeField]
    private GameObject _InitialPoolBulletPrefab;
    private int _InitialPoolCount;
    private string _NowGoName;
    void Start() {
		_InitialPoolCount = 300 * PlayerPrefs.GetInt("CurrentSubStage");
        if (_InitialPoolBulletPrefab == null) {
            return;
        }

        List<GameObject> gos = new List<GameObject>();

        for (int i = 0; i < _InitialPoolCount; i++) {
            GameObject go = UbhSingletonMonoBehavior<UbhObjectPool>.Instance.GetGameObject(
                _InitialPoolBulletPrefab, Vector3.zero, Quaternion.identity, true
            );

            if (go == null) {
                #if UNITY_EDITOR
                Debug.LogError("go is null.");
                #endif
                break;
            }

            if (go.GetComponent<UbhBullet>() == null) {
                go.AddComponent<UbhBullet>();
            }

            gos.Add(go);
        }

        for (int i = 0; i < gos.Count; i++) {
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(gos[i], false);
        }
    }
}
