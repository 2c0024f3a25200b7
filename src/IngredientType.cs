/// <summary>
/// Kinds of ingredient, from plate ingredients to order-based conversion ones.
/// </summary>
public enum IngredientType {
	Plate_ingd,
	Convert_ingd,
	Order_Convert_ingd,
	Order_Contain_ingd
}
