// Stand-in for DevExpress (namespace DevExpress.Data), written from this project's callers only.
// Not DevExpress code: the callers only import the namespace, so it holds one small type.
namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None
    }
}
