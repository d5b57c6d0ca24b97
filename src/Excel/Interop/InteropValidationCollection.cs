/*
 * Wraps an Excel Validation object so a range's data-validation rules can be removed through
 * IValidationCollection.
 */
using Validation = Microsoft.Office.Interop.Excel.Validation;

namespace Board.Reporting.Excel.Interop {
    internal class InteropValidationCollection : BaseWrapper<Validation>, IValidationCollection {
        #region Constructors and Destructors

        internal InteropValidationCollection(Validation data) : base(data) { }

        #endregion

        #region Public Methods

        public void Delete() {
            Data.Delete();
        }

        #endregion
    }
}
