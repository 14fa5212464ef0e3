/*
 * Receives change log data as a byte array plus a record length.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
	public interface IHTMLEditChangLogSink
	{
		void Notify(byte[] log, int logRecordLength);
	}
}
