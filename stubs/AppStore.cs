// Stand-in for the app store: each product's localized price from the store's catalog, which the host
// fills as a store console would. It sells nothing.
using System.Collections.Generic;

public static class AppStore
{
    public static Dictionary<string, string> catalog = new Dictionary<string, string>();

    public static string LocalizedPrice(string productId) => catalog[productId];
}
