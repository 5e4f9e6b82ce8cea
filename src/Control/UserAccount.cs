/*
 * Holds a name, value and group as string properties over private fields, with no checks.
 */
namespace Design.Control
{
    public class UserAccount
    {
        string name;
        string value;
        string group;

        public string Name { get => name; set => name = value; }
        public string Value { get => value; set => this.value = value; }
        public string Group { get => group; set => group = value; }
    }
}
