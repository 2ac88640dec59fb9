/*
 * Carries a clicked element, the repository it came from, and whether the click was a
 * double-click, to event handlers. The element is required, while the repository is not checked.
 * SurpressDialogs is a settable flag that nothing in this class reads.
 */
using System;
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class ElementClickedEventArgs : EventArgs
    {
        private readonly bool _isDoubleClick;
        private readonly Repository _repository;
        private readonly Element _element;

        public ElementClickedEventArgs(Repository repository, Element element, bool isDoubleClick)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            _isDoubleClick = isDoubleClick;
            _repository = repository;
            _element = element;
        }

        public Repository Repository
        {
            get { return _repository; }
        }

        public Element Element
        {
            get
            {
                return _element;
            }
        }

        public bool IsDoubleClick
        {
            get { return _isDoubleClick; }
        }

        public bool SurpressDialogs { get; set; }
    }
}
