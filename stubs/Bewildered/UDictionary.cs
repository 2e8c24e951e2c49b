// Replacement of Bewildered's UDictionary, a dictionary Unity can serialize; here a Dictionary that the
// host fills.
using System.Collections.Generic;

namespace Bewildered
{
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
