/// <summary>
/// Device permissions referred to by name, such as camera, audio and storage.
/// </summary>
public enum PermissionType
{
    VIBRATE,
    ACCESS_NETWORK_STATE,
    ACCESS_FINE_LOCATION,
    ACCESS_COARSE_LOCATION,
    RECORD_AUDIO,
    READ_EXTERNAL_STORAGE,
    WRITE_EXTERNAL_STORAGE,
    READ_PHONE_STATE,
    CAMERA
}
