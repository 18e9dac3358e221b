namespace puremvc.interfaces {
    /// <summary>
    /// A named message with an optional body, sent through the facade.
    /// </summary>
    public interface IMessage {
        string Name { get; }
        object Body { get; set; }
    }
}

namespace puremvc.patterns.facade.notify {
    using puremvc.interfaces;

    public class Message : IMessage {
        public Message(string name, object body = null) {
            Name = name;
            Body = body;
        }
        public string Name { get; private set; }
        public object Body { get; set; }
    }
}
