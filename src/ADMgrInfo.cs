/// <summary>
/// ADMgr's registry entry for one network.
/// </summary>
public class ADMgrInfo
{
    public IADManager _adMgr;
}
