/*
 * Yields an array's elements last to first by copying them onto a stack.
 */
using System.Collections.Generic;
using UnityEngine;


public static class ArrayUtils {
  public static IEnumerable<T> Reverse<T>(this T[] input) {
    return new Stack<T>(input);
  }
}
