using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes and keeps the game scene's objects: trees and rocks, ground items, build items, treasure
/// boxes and enemies. Hidden copies are reused before new ones are made. It also brings enemies at
/// night and turns the map into arrays for saving and back.
/// </summary>
public class ObjectInstance : MonoBehaviour
{
    public GameObject playerObject;
    public PlayerScript playerScr;
    // By ObjectMng.type: 0 rock, 1 tree.
    public GameObject[] objectPrefabs;
    // By GroundItem.type: 0 meat, 1 iron, 2 wood, 3 coal, 4 lcoal.
    public GameObject[] itemPrefabs;
    // 0 trap, 1 mine, 2 wall, 3 turret, 4 splash turret, 5 camp fire.
    public GameObject[] buildPrefabs;
    public GameObject trasureBoxPrefab;
    public GameObject[] enemyPrefabs;

    float enemyTime;

    Dictionary<GameObject, List<GameObject>> made = new Dictionary<GameObject, List<GameObject>>();
    private static ObjectInstance s_Instance = null;

    public static ObjectInstance instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ObjectInstance)) as ObjectInstance;
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Shows a hidden copy of prefab at position, or makes a new one when every copy is in use.
    /// </summary>
    GameObject Spawn(GameObject prefab, Vector3 position)
    {
        List<GameObject> copies;
        if (!made.TryGetValue(prefab, out copies))
        {
            copies = new List<GameObject>();
            made[prefab] = copies;
        }
        for (int i = 0; i < copies.Count; i++)
        {
            if (copies[i] != null && !copies[i].activeSelf)
            {
                copies[i].transform.position = position;
                copies[i].SetActive(true);
                return copies[i];
            }
        }
        GameObject copy = Instantiate(prefab, position, Quaternion.identity) as GameObject;
        copies.Add(copy);
        return copy;
    }

    List<GameObject> Active(GameObject[] prefabs)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (!made.ContainsKey(prefabs[i]))
            {
                continue;
            }
            foreach (GameObject go in made[prefabs[i]])
            {
                if (go != null && go.activeSelf)
                {
                    list.Add(go);
                }
            }
        }
        return list;
    }

    int PrefabIndex(GameObject[] prefabs, GameObject copy)
    {
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (made.ContainsKey(prefabs[i]) && made[prefabs[i]].Contains(copy))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A tree or rock; a rock is special, a coal rock, one time in four.
    /// </summary>
    public void CreateObject(int type, Vector3 position)
    {
        ObjectMng mng = Spawn(objectPrefabs[type], position).GetComponent<ObjectMng>();
        mng.isSpecial = type == 0 && Random.Range(0, 4) == 0;
    }

    public void CreatSurviveItem(Vector3 position, int type)
    {
        Spawn(itemPrefabs[type], position);
    }

    /// <summary>
    /// Build item index, on the ground at the player's x.
    /// </summary>
    public void CreateItem(int index)
    {
        Spawn(buildPrefabs[index], new Vector3(playerObject.transform.position.x, 0, 0));
    }

    public void CreateTrasueBox(Vector3 position)
    {
        Spawn(trasureBoxPrefab, position);
    }

    public int GetTrasureCount()
    {
        return Active(new GameObject[] { trasureBoxPrefab }).Count;
    }

    /// <summary>
    /// The active enemy nearest in x, or null.
    /// </summary>
    public Transform GetClosedEnemy(float x)
    {
        Transform closest = null;
        foreach (GameObject go in Active(enemyPrefabs))
        {
            if (closest == null || Mathf.Abs(go.transform.position.x - x) < Mathf.Abs(closest.position.x - x))
            {
                closest = go.transform;
            }
        }
        return closest;
    }

    /// <summary>
    /// Active trees and rocks as (x, type, value, isSpecial 1 or 0).
    /// </summary>
    public void GetMapObject(out Vector4[] objs)
    {
        List<GameObject> list = Active(objectPrefabs);
        objs = new Vector4[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            ObjectMng mng = list[i].GetComponent<ObjectMng>();
            objs[i] = new Vector4(list[i].transform.position.x, mng.type, mng.value, mng.isSpecial ? 1 : 0);
        }
    }

    public void SetMapObject(Vector4[] objs)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            ObjectMng mng = Spawn(objectPrefabs[(int)objs[i].y], new Vector3(objs[i].x, 0, 0)).GetComponent<ObjectMng>();
            mng.value = (int)objs[i].z;
            mng.isSpecial = objs[i].w == 1;
        }
    }

    /// <summary>
    /// Active build items as (x, index, realHp of its ToolMng or 0, 0).
    /// </summary>
    public void GetMapItem(out Vector4[] items)
    {
        List<GameObject> list = Active(buildPrefabs);
        items = new Vector4[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            ToolMng tool = list[i].GetComponent<ToolMng>();
            items[i] = new Vector4(list[i].transform.position.x, PrefabIndex(buildPrefabs, list[i]), tool != null ? tool.realHp : 0, 0);
        }
    }

    public void SetMapItems(Vector4[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            ToolMng tool = Spawn(buildPrefabs[(int)items[i].y], new Vector3(items[i].x, 0, 0)).GetComponent<ToolMng>();
            if (tool != null)
            {
                tool.SetHp((int)items[i].z);
            }
        }
    }

    /// <summary>
    /// Active enemies as (x, enemy prefab index, 0, 0).
    /// </summary>
    public void GetMapAnimal(out Vector4[] animals)
    {
        List<GameObject> list = Active(enemyPrefabs);
        animals = new Vector4[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            animals[i] = new Vector4(list[i].transform.position.x, PrefabIndex(enemyPrefabs, list[i]), 0, 0);
        }
    }

    public void SetMapAnimals(Vector4[] animals)
    {
        for (int i = 0; i < animals.Length; i++)
        {
            Spawn(enemyPrefabs[(int)animals[i].y], new Vector3(animals[i].x, 0, 0));
        }
    }

    /// <summary>
    /// At night (from hour 12, the scale MapEditor uses), every 5 seconds one random enemy
    /// comes 5 units left or right of the player while fewer than 3 + day are about.
    /// </summary>
    void Update()
    {
        if (!SharData.instance.isGamePlaying || SharData.instance.dayTime * 0.15f < 12)
        {
            return;
        }
        enemyTime += Time.deltaTime;
        if (enemyTime < 5)
        {
            return;
        }
        enemyTime = 0;
        if (Active(enemyPrefabs).Count < 3 + SharData.instance.day)
        {
            float x = playerObject.transform.position.x + (Random.Range(0, 2) == 0 ? -5 : 5);
            Spawn(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], new Vector3(x, 0, 0));
        }
    }
}
