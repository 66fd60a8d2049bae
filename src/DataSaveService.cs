/*
 * Singleton subclass with an empty body; it declares no members.
 */
using Obtatix;
using UnityEngine;

public class DataSaveService : Singleton<DataSaveService>
{
}
