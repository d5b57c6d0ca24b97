/*
 * Wraps a late-bound document property through dynamic, so Name, Value and Delete are resolved at
 * run time. Value is returned as its ToString text.
 */
namespace Board.Reporting.Excel.Interop
{
    internal class InteropCustomDocumentProperty : BaseWrapper<object>, ICustomDocumentProperty
    {
        private dynamic Dyn { get { return Data; } }

        public string Name { get { return Dyn.Name; } }

        public string Value { get { return Dyn.Value.ToString(); } }

        internal InteropCustomDocumentProperty(object data) : base(data) { }

        public void Delete()
        {
            Dyn.Delete();
        }
    }
}
