// Replacement for the UniAndroidPermission plugin's AndroidPermission: the Android permissions the
// game asks about.
public enum AndroidPermission {
	WRITE_EXTERNAL_STORAGE,
}
