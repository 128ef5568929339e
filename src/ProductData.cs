/// <summary>
/// Serializes a platform id and a 25-character product name, writing and reading them in the same
/// order: the id first, then the name.
/// </summary>
public class ProductData : fcSerializedObject {
	public int _platform_id;
	public char[] _product_name = new char[25];

	public ProductData() {
	}
	
	public void Serialize(ref fcByteStream stream) {
		Serialize (ref stream, (object)_platform_id);
		Serialize (ref stream, _product_name);
	}

	public void Deserialize(ref fcByteStream stream) {
		_platform_id = (int)Deserialize (ref stream, (object)_platform_id);
		// The char array returned by Deserialize replaces the initial 25-slot array.
		_product_name = (char[])Deserialize (ref stream, _product_name);
	}
}
