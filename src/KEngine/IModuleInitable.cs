/*
 * Implementers expose Init as an IEnumerator, so initialization can run step by step.
 */
using System.Collections.Generic;
using UnityEngine;
namespace KEngine
{
    public interface IModuleInitable
    {
        System.Collections.IEnumerator Init();
    }
}
