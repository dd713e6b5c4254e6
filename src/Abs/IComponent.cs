/*
 * Component contract adding a settable id and type to lifecycle hooks.
 */
using System;

namespace Abs
{
    public interface IComponent : ILifecyle
    {
        int ComponentId { get; set; }
        System.Type ComponetType { get; set; }
    }
}
