using FenreLin;

/// <summary>The builds of the client, by its client type.</summary>
public static class BuildMachine
{
    public const ClientType DeveloperVersion = ClientType.dev;
}
