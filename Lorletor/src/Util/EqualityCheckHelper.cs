namespace Lorletor.Util
{
    public class EqualityCheckHelper
    {
        private bool _equal = true;

        public bool Equal { get { return _equal; } }

        public void AddEqualityCheck(object left, object right)
        {
            if (_equal) _equal = Equals(left, right);
        }
    }
}
