// Stands in for the game server's database handler (mc/db_handler.php): players, gifts, wish lists and game info, kept in memory.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class DbActions
{
    static readonly Dictionary<string, Dictionary<string, string>> Players = new Dictionary<string, Dictionary<string, string>>();
    static readonly List<Dictionary<string, string>> Gifts = new List<Dictionary<string, string>>();
    static readonly Dictionary<string, List<string>> Wishlists = new Dictionary<string, List<string>>();
    static readonly string[] PlayerFields = { "db_id", "fb_id", "level", "exp", "silver", "gold", "time", "real_silver", "false_silver", "real_gold", "false_gold" };
    static readonly string[] GiftFields = { "sender", "receiver", "item", "count" };

    public static string Handle(IDictionary<string, string> form)
    {
        return Answer(form).ToString(SaveOptions.DisableFormatting);
    }

    static XElement Answer(IDictionary<string, string> form)
    {
        switch (Field(form, "action"))
        {
            case "read_player":
                string dbId = Field(form, "db_id");
                if (!Players.TryGetValue(dbId, out var player))
                    player = PlayerFields.ToDictionary(f => f, f => f == "db_id" ? dbId : f == "fb_id" ? "" : f == "level" ? "1" : "0");
                return new XElement("players", Row("player", player));
            case "read_players":
                var fbIds = Field(form, "fb_ids").Split(',');
                return new XElement("players", Players.Values.Where(p => p["fb_id"] != "" && fbIds.Contains(p["fb_id"])).Select(p => Row("player", p)));
            case "write_player":
                Players[Field(form, "db_id")] = PlayerFields.ToDictionary(f => f, f => Field(form, f));
                return new XElement("ok");
            case "get_gifts":
                var gifts = Gifts.Where(g => g["receiver"] == Field(form, "receiver")).ToList();
                Gifts.RemoveAll(gifts.Contains);
                return new XElement("gifts", gifts.Select(g => Row("gift", g)));
            case "set_gift":
                Gifts.Add(GiftFields.ToDictionary(f => f, f => Field(form, f)));
                return new XElement("ok");
            case "get_wishlist":
                Wishlists.TryGetValue(Field(form, "db_id"), out var wishes);
                return new XElement("wishlist", new XAttribute("db_id", Field(form, "db_id")),
                    (wishes ?? new List<string>()).Select(w => new XElement("wish", new XAttribute("id", w))));
            case "set_wishlist":
                Wishlists[Field(form, "db_id")] = Field(form, "wishes").Split('|').Where(w => w != "").ToList();
                return new XElement("ok");
            case "read_game_info":
                return new XElement("game_info",
                    Product("m5stery", "Money1", 10000, "4.99"),
                    Product("m1stery", "Money2", 35, "4.99"),
                    Product("m2stery", "Money2", 80, "9.99"),
                    Product("m3stery", "Money2", 500, "49.99"),
                    Product("m4stery", "Money2", 1200, "99.99"));
            default:
                return new XElement("error", "unknown action");
        }
    }

    static string Field(IDictionary<string, string> form, string name)
    {
        return form.TryGetValue(name, out var value) ? value : "";
    }

    static XElement Row(string name, Dictionary<string, string> fields)
    {
        return new XElement(name, fields.Select(f => new XAttribute(f.Key, f.Value)));
    }

    static XElement Product(string id, string type, int count, string price)
    {
        return new XElement("bank_product", new XAttribute("id", id), new XAttribute("type", type),
            new XAttribute("count", count), new XAttribute("price", price), new XAttribute("is_stock", "true"));
    }
}
