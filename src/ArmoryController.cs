/// <summary>
/// The armory scene: it knows its case opener and stops its presentation.
/// </summary>
public class ArmoryController : Singleton<ArmoryController>
{
    private CaseOpeningObject caseOpener;

    public void InitCaseOpener(CaseOpeningObject caseOpener)
    {
        this.caseOpener = caseOpener;
    }

    public void StopSimulating()
    {
        if (caseOpener != null) {
            caseOpener.StopSimulating();
        }
    }
}
