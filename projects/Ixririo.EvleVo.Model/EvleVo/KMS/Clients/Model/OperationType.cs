/*
 * Insert, Update and Delete, numbered 0, 1 and 2.
 */
namespace EvleVo.KMS.Clients.Model
{
    public enum OperationType
    {
        Insert,
        Update,
        Delete
    }
}
