// The callbacks of Service's download and setup.
namespace EvleVo.KMS.Clients.Updating
{
    /// <summary>Download or setup finished; "失败" when the setup failed.</summary>
    public delegate void UpateCompleteHandler(string message);

    /// <summary>Setup goes on to file current (from 0) of all.</summary>
    public delegate void StatueChangedHandler(string message, int current, int all);
}
