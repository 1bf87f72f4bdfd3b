/*
 * Declares an empty class with no members in the Umeng namespace.
 */
namespace Umeng
{
    using UnityEngine;

    public class DplusAgent
    {

    }

}
