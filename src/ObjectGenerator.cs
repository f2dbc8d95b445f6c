/*
 * Fills the track ahead with obstacles and bonuses in three lanes once StartGenerate has been
 * called. Each time this object is more than GenerateDistance from LastPoint, Generate fills a
 * 100-unit stretch in rows Offset apart and moves LastPoint 100 forward. Spawn's rules keep each
 * row passable and pair bonuses with obstacles. After each stretch, BonusChance grows up to its
 * cap and ObstacleChance grows without limit, then far or picked-up objects are removed.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObjectGenerator : MonoBehaviour {
	enum SpawnEnum {None, Obstacle, Bonus};

	public Transform BonusesStoreObject, ObstaclesStoreObject;
	public GameObject[] ObstaclePrefabs, BonusPrefabs;
	public float Offset;
	public float BonusObstacleCoeff;
	public float BonusChance;
	public float ObstacleChance;
	public float BonusChanceChange;
	public float ObstacleCnanceChange;
	public float MaxBonusChance;
	public float SizeX;
	public float ZOffset;
	public float DestroyDistance;
	/// <summary>
	/// Set by StartGenerate; GeneratorManager checks it so generation is started only once.
	/// </summary>
	public bool Started;

	Vector3 LastPoint;
	public float GenerateDistance;
	List<GameObject> generated;

	public GameObject ObstaclePrefab {
		get {return ObstaclePrefabs[Random.Range(0, ObstaclePrefabs.Length)];}
	}

	public GameObject BonusPrefab {
		get {return BonusPrefabs[Random.Range(0, BonusPrefabs.Length)];}
	}
	
	void Start () {
		generated = new List<GameObject> ();
	}
	
	void Update () {
		if (Started) {
			if(Vector3.Distance(transform.position, LastPoint) > GenerateDistance) {
				Generate(LastPoint, 100);
				LastPoint += new Vector3(0f, 0f, 100f);
			}
		}
	}

	/// <summary>
	/// Generation begins from this object's own position, moved onto x 0.
	/// </summary>
	public void StartGenerate (Vector3 point) {
		Started = true;
		LastPoint = transform.position;
		LastPoint.x = 0f;
	}

	public void Generate (Vector3 point, float distance) {
		// Rows start ZOffset behind the given point. With ZOffset 10, Offset 5 and distance 100,
		// the rows sit at -10, -5 and so on up to 85 relative to the point's z.
		point.z -= ZOffset;
		Vector3 currentPoint = point;
		SpawnEnum right = SpawnEnum.None;
		SpawnEnum left = SpawnEnum.None;
		SpawnEnum center = SpawnEnum.None;

		while (currentPoint.z < point.z + distance) {
			center = Spawn(currentPoint, center);
			// Lanes are filled center, right, left; Vector3.left is -x, so the right lane sits at
			// +SizeX. The right lane sees the center result and the left lane sees both, so later
			// lanes adapt to earlier ones in the same row.
			right = Spawn(currentPoint - Vector3.left * SizeX, right, center, SpawnEnum.None);
			left = Spawn(currentPoint + Vector3.left * SizeX, left, center, right);
			currentPoint.z += Offset;
		}
	
		// One step may carry BonusChance past the cap: with a cap of 0.3 and a step of 0.2, 0.2
		// becomes 0.4, and then it stops rising.
		if (BonusChance < MaxBonusChance) {
			BonusChance += BonusChanceChange;
		}
		// ObstacleChance has no cap; above 1, every obstacle try succeeds.
		ObstacleChance += ObstacleCnanceChange;

		Clear ();
	}

	SpawnEnum SpawnBonus (Vector3 point) {
		if (Random.value < BonusChance) {
			GameObject obj = Instantiate (BonusPrefab, point, Quaternion.identity) as GameObject;
			if(BonusesStoreObject) {
				obj.transform.parent = BonusesStoreObject;
			}
			generated.Add (obj);
			return SpawnEnum.Bonus;
		}
		return SpawnEnum.None;
	}

	SpawnEnum SpawnObstacle (Vector3 point) {
		if (Random.value < ObstacleChance) {
			GameObject obj = Instantiate (ObstaclePrefab, point, Quaternion.identity) as GameObject;
			if(ObstaclesStoreObject) {
				obj.transform.parent = ObstaclesStoreObject;
			}
			generated.Add (obj);
			return SpawnEnum.Obstacle;
		}
		return SpawnEnum.None;
	}

	/// <summary>
	/// Chooses one cell from the same lane's previous row (prevSpawn) and this row's lanes already
	/// filled. After an obstacle, the cell gets at most a bonus, and none if the row already has
	/// one. Two obstacles in the row force a bonus try so the row stays passable. A bonus in the
	/// row forces an obstacle try. Otherwise BonusObstacleCoeff picks which one to try. Each try
	/// can still give None by its chance.
	/// </summary>
	SpawnEnum Spawn(Vector3 point, SpawnEnum prevSpawn, SpawnEnum currentSpawn1 = SpawnEnum.None, SpawnEnum currentSpawn2 = SpawnEnum.None) {
		if (prevSpawn == SpawnEnum.Obstacle) {
			if(currentSpawn1 != SpawnEnum.Bonus && currentSpawn2 != SpawnEnum.Bonus) {
				return SpawnBonus(point);
			} else {
				return SpawnEnum.None;
			}
		} else {
			if(currentSpawn1 == SpawnEnum.Obstacle && currentSpawn2 == SpawnEnum.Obstacle) {
				return SpawnBonus(point);
			} else {
				if(currentSpawn1 == SpawnEnum.Bonus || currentSpawn2 == SpawnEnum.Bonus) {
					return SpawnObstacle(point);
				} else {
					if(Random.value < BonusObstacleCoeff) {
						return SpawnBonus(point);
					} else {
						return SpawnObstacle(point);
					}
				}
			}
		}
	} 

	void Clear () {
		for (int i = 0; i < generated.Count; i ++) {
			// A picked-up bonus is already destroyed and only leaves the list.
			if(!generated[i] || Vector3.Distance(transform.position, generated[i].transform.position) > DestroyDistance) {
				Destroy(generated[i]);
				generated.RemoveAt(i);
				// Stepping back keeps the next element, now shifted into slot i, from being
				// skipped.
				i --;
			}
		}
	}
}
