using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes one row from refRowPrefab under this object for each registered debug function.
/// </summary>
public class DebugFunctionListCreator : MonoBehaviour {
    public List<DebugFunctionData> debugFunctions = new List<DebugFunctionData>();

    public GameObject refRowPrefab;

    void Start()
    {
        foreach (DebugFunctionData data in debugFunctions)
        {
            GameObject row = Instantiate(refRowPrefab, transform);
            row.GetComponent<debugFunctionViewObserver>().Init(data.description, data.execute);
        }
    }
}
