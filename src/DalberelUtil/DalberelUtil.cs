using System.Collections.Generic;
using UnityEngine;

namespace DalberelUtil {
  public static class ListExtensions {
    /// <summary>
    /// The list's first entry, or null when the list is empty.
    /// </summary>
    public static T First<T>(this IList<T> list) where T : class {
      return list.Count > 0 ? list[0] : null;
    }
  }

  public static class Constants {
    public static class Colors {
      public static Color meadow { get { return new Color32(90, 170, 60, 255); } }
    }
  }
}
