/*
 * Bundles the outcome of parsing a document: the presenter holding the parsed values, the names of
 * fields that parsed and failed, plus the specification and parser id, which the constructor
 * leaves unset.
 */
using System;

namespace SELVARIA
{
    public class ParserResult
    {
        public ParserResult(IdentityCardPresenter pPresenter, string[] pParsedFields, string[] pFieldsFailed)
        {
            // At least one parsed field is required; the failed list may be null.
            if (pParsedFields == null || pParsedFields.Length == 0)
                throw new ArgumentNullException("pParsedFields");
            if (pPresenter == null)
                throw new ArgumentNullException("pPresenter");

            IdentityCardPresenter = pPresenter;
            ParcedFields = pParsedFields;
            FailedFields = pFieldsFailed;
        }

        /// <summary>
        /// Lets a result be used wherever a presenter is expected by handing back the held
        /// presenter.
        /// </summary>
        public static implicit operator IdentityCardPresenter(ParserResult p)
        {
            return p.IdentityCardPresenter;
        }

        public IdentityCardPresenter IdentityCardPresenter { get; private set; }

        public string[] ParcedFields { get; private set; }

        public string[] FailedFields { get; private set; }

        /// <summary>
        /// Parser Specification which parsed the document
        /// </summary>
        public string Specification { get; set; }
        /// <summary>
        /// Parser ID which Success fully  parsed the Document
        /// </summary>
        public Guid ParserId { get; set; }
    }
}
