/*
 * Two capture choices with fixed integer values, Thumbnail 0 and FullSizePhoto 1.
 */
using UnityEngine;


public enum AN_CameraCaptureType {
    Thumbnail = 0,
    FullSizePhoto = 1
};
