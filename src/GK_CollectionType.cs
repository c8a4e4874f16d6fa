/// <summary>
/// Collection scopes whose explicit values run opposite to declaration order: FRIENDS is 0 and
/// GLOBAL is 1.
/// </summary>
public enum GK_CollectionType {
		GLOBAL = 1,
		FRIENDS = 0
}
