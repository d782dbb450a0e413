/// <summary>
/// Lists attribute names; its only member is raio.
/// </summary>
public enum Atributos { raio };
