using UnityEngine;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Bakes the occlusion grid of OcclusionSettingControl: from each cell's centre it casts rays at
/// every OcclusionObject's collider (its centre and corners); an object is seen when a ray reaches
/// it first. Each baked cell is appended to the file named in the panel, under the data folder (one
/// OcclusionCellDataFile a line); a frame bakes cells for as long as the target frame rate leaves
/// it, and the panel shows the progress and the time left. Continue reads the file back and goes
/// on after its last cell; the finished file is read back into OcclusionDataControl.
/// </summary>
public class OcclusionBaking : MonoBehaviour
{
    [System.Serializable]
    public class Settings
    {
        public float targetFPS = 30f;
    }

    public Settings settings;
    public OcclusionBakeUI ui;

    private OcclusionObject[] objects;
    private int nextCell;
    private int firstCell;
    private bool baking;
    private readonly Stopwatch bakeClock = new Stopwatch();

    private string FilePath { get { return Path.Combine(Application.persistentDataPath, ui.fileLocation.text); } }

    void Awake()
    {
        ui.occlusionBaking = this;
    }

    public void OnCreateNewFileClicked()
    {
        File.WriteAllText(FilePath, string.Empty);
        nextCell = 0;
        ui.SetProgress(0f);
    }

    public void OnStartClicked()
    {
        OnCreateNewFileClicked();
        Begin();
    }

    public void OnContinueClicked()
    {
        OcclusionBakedCellData baked = Read();
        nextCell = baked.cellDataList.Count > 0 ? baked.cellDataList[baked.cellDataList.Count - 1].NO + 1 : 0;
        Begin();
    }

    public void OnPauseClicked()
    {
        baking = false;
        bakeClock.Stop();
    }

    private void Begin()
    {
        objects = FindObjectsOfType<OcclusionObject>();
        baking = true;
        firstCell = nextCell;
        bakeClock.Reset();
        bakeClock.Start();
    }

    void Update()
    {
        if (!baking)
            return;
        OcclusionSettingControl grid = OcclusionSettingControl.Instance;
        Stopwatch frame = Stopwatch.StartNew();
        while (nextCell < grid.CellCount) {
            BakeCell(nextCell++, grid);
            if (frame.Elapsed.TotalSeconds >= 1f / settings.targetFPS)
                break;
        }

        ui.SetProgress(nextCell * 100 / grid.CellCount);
        ui.SetEstimatedTime((int)(bakeClock.Elapsed.TotalMinutes / (nextCell - firstCell) * (grid.CellCount - nextCell)));
        if (nextCell < grid.CellCount)
            return;
        OnPauseClicked();
        OcclusionDataControl.Instance.bakedDataContainer = Read();
        UnityEngine.Debug.Log("Occlusion baked: " + grid.CellCount + " cells in " + FilePath);
    }

    private void BakeCell(int cellNO, OcclusionSettingControl grid)
    {
        Vector3 from = OcclusionUtility.GetCellCenter(cellNO, grid);
        OcclusionCellDataFile cell = new OcclusionCellDataFile();
        cell.NO = cellNO;
        foreach (OcclusionObject o in objects) {
            if (Sees(from, o))
                cell.visibleObjListID.Add(o.ID);
        }
        File.AppendAllText(FilePath, JsonUtility.ToJson(cell) + "\n");
    }

    private static bool Sees(Vector3 from, OcclusionObject o)
    {
        Bounds b = o.GetComponent<Collider>().bounds;
        for (int i = -1; i < 8; i++) {
            Vector3 corner = i < 0 ? Vector3.zero : new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f);
            Vector3 to = b.center + Vector3.Scale(corner, b.extents * 0.9f);
            RaycastHit hit;
            if (Physics.Raycast(from, to - from, out hit, Vector3.Distance(from, to) + 0.01f) && hit.collider.GetComponent<OcclusionObject>() == o)
                return true;
        }
        return false;
    }

    /// <summary>The baked file as a cell data container, its cells in the order baked.</summary>
    private OcclusionBakedCellData Read()
    {
        OcclusionSettingControl grid = OcclusionSettingControl.Instance;
        OcclusionBakedCellData baked = OcclusionDataControl.CreateDataContainer<OcclusionBakedCellData>(FilePath, ui.fileLocation.text);
        baked.name = ui.fileLocation.text;
        baked.occlusionAreaPos = grid.areaPos;
        baked.occlusionAreaScale = grid.areaScale;
        foreach (string line in File.ReadAllLines(FilePath)) {
            OcclusionCellDataFile stored = JsonUtility.FromJson<OcclusionCellDataFile>(line);
            OcclusionCellData cell = new OcclusionCellData();
            cell.NO = stored.NO;
            cell.visibleObjListID = stored.visibleObjListID;
            baked.cellDataList.Add(cell);
        }
        return baked;
    }
}
