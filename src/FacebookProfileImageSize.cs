/*
 * Four profile image size choices, numbered implicitly from large at 0 to square at 3.
 */
using UnityEngine;


public enum FacebookProfileImageSize {
    large,
    normal,
	small,
	square,
}
