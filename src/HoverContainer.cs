using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;

namespace WFRP_Character_Sheet
{
    /// <summary>
    /// Object intended to be Dependecy Injected, and requires the component to have a HoverContext, and set
    /// state has changed from there
    /// </summary>
    public class HoverContainer
    {
        public Stack<object> stack { get; set; } = new Stack<object>();
        public Action? stateHasChanged { get; init; }

        public void ShowHover(object obj)
        {
            // Only a repeat of the top element is ignored, so the same hover event firing twice
            // neither stacks nor redraws.
            if (stack.TryPeek(out var el) && el == obj)
                return;
            stack.Push(obj);
            stateHasChanged?.Invoke();
        }

        public void HideHover()
        {
            stack.Clear();
            stateHasChanged?.Invoke();
        }

        public void Pop()
        {
            // Callers must check Hovering first, since popping an empty stack throws.
            stack.Pop();
            stateHasChanged?.Invoke();
        }

        public object? Element
        {
            get
            {
                if (stack.TryPeek(out var obj))
                    return obj;
                return null;
            }
        }

        public bool Hovering => stack.Count > 0;
    }
}
