/*
 * In Awake, makes sure a UIGrid exists and fills it with gridListN copies of gridPrefab. The
 * copies are named by index, parented under the grid and laid out by it. getGridTransformList
 * returns that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridCtrl : MonoBehaviour {
    public GameObject gridPrefab;
    private UIGrid uiGrid;
    public List<GameObject> gridTransformList = new List<GameObject>();

    public int gridListN;
    private int gridTransformListCount;

    void Awake()
    {
        UIGrid grid = this.gameObject.GetComponent<UIGrid>();
        if (grid == null)
        {
            this.gameObject.AddComponent<UIGrid>();
            grid = this.gameObject.GetComponent<UIGrid>();
        }

        // The private count starts at 0, so any positive gridListN rebuilds the list. Clear only
        // empties the list and does not destroy the objects it held.
        if (gridListN != gridTransformListCount)
        {
            gridTransformList.Clear();
            for (int i = 0; i < gridListN; ++i)
            {
                GameObject obj = UnityEngine.Object.Instantiate(gridPrefab) as GameObject;
                gridTransformList.Add(obj);
                gridTransformList[i].SetActive(true);
                // e.g. a prefab named "Cell" yields "Cell0", "Cell1" and so on.
                gridTransformList[i].name = gridPrefab.name + i;
                gridTransformList[i].transform.parent = grid.transform;
            }
            gridTransformListCount = gridTransformList.Count;
            // Asks UIGrid to lay out the new children on its next update.
            grid.repositionNow = true;
        }
    }

    void Start()
    {
    }
    void Update()
    {
        
    }

    public List<GameObject> getGridTransformList()
    {
        return gridTransformList;
    }
}
