/*
 * Compares two Word files by rejecting tracked revisions in both, then letting Compare record each
 * difference as a revision on the expected document; they match when none are recorded.
 */
using System;
using Aspose.Words;

namespace Board.Reporting.Word.Aspose
{
    public static class AsposeWordComparison
    {
        public static bool Compare(string expectedPath, string actualPath, out string errorMessage)
        {
            var expectedDocument = new Document(expectedPath);
            expectedDocument.Revisions.RejectAll();

            var actualDocument = new Document(actualPath);
            actualDocument.Revisions.RejectAll();

            expectedDocument.Compare(actualDocument, @"AsposeWordComparison", DateTime.Now);

            var result = expectedDocument.Revisions.Count == 0;
            // The message names only the first difference's revision type, or is empty on a match.
            errorMessage = (expectedDocument.Revisions.Count > 0) ? expectedDocument.Revisions[0].RevisionType.ToString() : string.Empty;
            return result;
        }
    }
}
