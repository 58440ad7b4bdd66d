/*
 * Trigger volume under an EnemyGenerator: any collider entering it makes the parent spawn one
 * pooled monster at once.
 */
using UnityEngine;

public class EnemyGeneratorChild : MonoBehaviour {

	//KONTROLISE SPAWNING
	public EnemyGenerator enemyGen;
    GameManager gManager;

	void Start () {
		enemyGen = transform.parent.GetComponent<EnemyGenerator>();
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	void OnTriggerEnter(Collider other)
	{
		enemyGen.SpawnMonster();
	}
}
