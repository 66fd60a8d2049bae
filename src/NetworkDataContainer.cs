/*
 * Holds named blocks of untyped values for network transfer. Headers act as unique keys: GetData
 * finds them by linear search, and AddData rejects a duplicate.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkDataContainer
{
    public class NetworkData
    {
        public string header;
        public List<object> datalist = new List<object>();
    }

    public List<NetworkData> dataList;
    public NetworkDataContainer()
    {
        dataList = new List<NetworkData>();
    }

    public NetworkData GetData(string header)
    {
        foreach (var item in dataList)
        {
            if (item.header == header)
                return item;
        }
        // Returns null when no block has that header; the caller then creates and adds one.
        return null;
    }

    public bool AddData(NetworkData data)
    {
        foreach (var item in dataList)
        {
            if (item.header == data.header)
            {
                Debug.LogError("Haeder already exists");
                return false;
            }
        }

        dataList.Add(data);
        return true;
    }
}
