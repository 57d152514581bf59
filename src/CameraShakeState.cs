/// <summary>
/// Four phases a camera shake can be in: fading in, fading out, sustained, inactive.
/// </summary>
public enum CameraShakeState{
	FadingIn,FadingOut,Sustained,Inactive
}
