/*
 * Wraps a single name string as a StartParameter for passing into a state.
 */
using Common.Managers.States;

public class NameKeeper : StartParameter {
    public string name;

    public NameKeeper(string name) {
        this.name = name;
    }
}
