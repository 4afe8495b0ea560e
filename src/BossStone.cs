/*
 * Gathers the EnemyFallBullet on each child of this object into one globally reachable group,
 * hidden until MakeItRain drops all of them at once and ClearStone finishes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossStone : MonoBehaviour {
    private static BossStone _instance;	
    public static BossStone Instance { get { return _instance; } }

    private List<EnemyFallBullet> _fallStones = new List<EnemyFallBullet>();

	private void Awake () {
        _instance = this;

        // Each child is appended in order, so child i is list entry i; it stays hidden until Fall
        // activates it.
        for (int i = 0; i < transform.childCount; ++i) {
            _fallStones.Add(transform.GetChild(i).GetComponent<EnemyFallBullet>());
            _fallStones[i].gameObject.SetActive(false);
        }
	}
	
    public void MakeItRain(bool flip = false) {
        transform.SetFlipX(flip);
        EnableStones(true);
    }

    public void ClearStone() {
        EnableStones(false);       
    }

    private void EnableStones(bool enable) {
        if (enable) {
            for (int i = 0; i < _fallStones.Count; ++i) {
                _fallStones[i].Fall();
            }
        } else {
            for (int i = 0; i < _fallStones.Count; ++i) {
                _fallStones[i].FinishBullet();
            }
        }        
    }
}
