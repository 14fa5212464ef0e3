/*
 * Generic container contract to add, remove or clear objects, each reporting success as bool.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public interface ObjectContainerEventHandle<T>
	{
		bool AddObject(T Object);

		bool RemoveObject(T Object);

		bool ClearObject();
	}
}
