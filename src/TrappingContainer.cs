/*
 * Wraps a single Trapping in a settable property so it has a holder object.
 */
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace WFRP_Character_Sheet
{
    public class TrappingContainer
    {
        public Trapping trapping { get; set; }
    }
}
