/// <summary>
/// Names of bubble face animations, each paired with a float time constant; the B_FACE_RANDOM pool
/// is a separate set of names whose times live in a second array.
/// </summary>
public class BubbleFaceType
{
	public const string B_FACE_C1_1 = "b_face_c1_1";

	public const float B_FACE_C1_1_TIME = 28f;

	public const string B_FACE_C2 = "b_face_c2";

	public const float B_FACE_C2_TIME = 57f;

	public const string B_FACE_C3 = "b_face_c3";

	public const float B_FACE_C3_TIME = 4f;

	public const string B_FACE_C11 = "b_face_c11";

	public const float B_FACE_C11_TIME = 15f;

	public const string B_FACE_C12 = "b_face_c12";

	public const float B_FACE_C12_TIME = 15f;

	public static readonly string[] B_FACE_RANDOM = new string[]{"b_face_c1_2", "b_face_c101", "b_face_c102"};

	/// <summary>
	/// Matched to B_FACE_RANDOM by index, so "b_face_c101" goes with 16; both arrays must keep the
	/// same length and order.
	/// </summary>
	public static readonly float[] B_FACE_RANDOM_TIME = new float[]{28f, 16f, 36f};
}
