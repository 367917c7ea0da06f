// Stand-in for NinjaTrader 7 (a whole host program, not rebuilt): the NinjaTrader.Cbi types that
// the indicator calls, with plain working behaviour. The chart stand-in (Chart/) drives them.
using System;
using System.Collections.Generic;
using System.IO;

namespace NinjaTrader.Cbi
{
    public static class Core
    {
        static string userDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "NinjaTrader 7") + Path.DirectorySeparatorChar;

        /// <summary>
        /// The user folder, ending in a separator; settable so that a run can point it elsewhere.
        /// </summary>
        public static string UserDataDir
        {
            get { return userDataDir; }
            set { userDataDir = value; }
        }
    }

    public enum ConnectionStatus
    {
        Connected,
        Disconnected
    }

    public class ConnectionStatusEventArgs : EventArgs
    {
        ConnectionStatus status;

        public ConnectionStatusEventArgs(ConnectionStatus status)
        {
            this.status = status;
        }

        public ConnectionStatus Status
        {
            get { return status; }
        }
    }

    public delegate void ConnectionStatusEventHandler(object sender, ConnectionStatusEventArgs e);

    public class Connections
    {
        public event ConnectionStatusEventHandler ConnectionStatus;

        internal void RaiseStatus(ConnectionStatus status)
        {
            ConnectionStatusEventHandler handler = ConnectionStatus;
            if (handler != null)
                handler(this, new ConnectionStatusEventArgs(status));
        }
    }

    public static class Globals
    {
        static Connections connections = new Connections();
        static List<Account> accounts = new List<Account> { new Account("Sim101") };

        public static Connections Connections
        {
            get { return connections; }
        }

        public static List<Account> Accounts
        {
            get { return accounts; }
        }
    }

    public enum MarketPosition
    {
        Long,
        Short,
        Flat
    }

    public class Position
    {
        int quantity;

        internal Position(int quantity)
        {
            this.quantity = quantity;
        }

        /// <summary>
        /// Size of the position, without its side.
        /// </summary>
        public int Quantity
        {
            get { return quantity; }
        }
    }

    public class PositionUpdateEventArgs : EventArgs
    {
        Instrument instrument;
        Position position;
        MarketPosition marketPosition;
        int quantity;

        internal PositionUpdateEventArgs(Instrument instrument, MarketPosition marketPosition, int quantity)
        {
            this.instrument = instrument;
            this.marketPosition = marketPosition;
            this.quantity = quantity;
            this.position = new Position(quantity);
        }

        public Instrument Instrument
        {
            get { return instrument; }
        }

        public MarketPosition MarketPosition
        {
            get { return marketPosition; }
        }

        public int Quantity
        {
            get { return quantity; }
        }

        public Position Position
        {
            get { return position; }
        }
    }

    public delegate void PositionUpdateEventHandler(object sender, PositionUpdateEventArgs e);

    public class Account
    {
        string name;
        Dictionary<string, int> positions = new Dictionary<string, int>();

        public Account(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public event PositionUpdateEventHandler PositionUpdate;

        /// <summary>
        /// Fills a trade of the signed quantity (positive buys, negative sells) on the account and
        /// reports the position that results.
        /// </summary>
        internal void Fill(Instrument instrument, int signedQuantity)
        {
            // Fill changes the account's net position at once, with no order or execution behind
            // it, whereas in NinjaTrader positions change only through executions of orders.
            int net;
            positions.TryGetValue(instrument.FullName, out net);
            net += signedQuantity;
            positions[instrument.FullName] = net;

            MarketPosition side = net > 0 ? MarketPosition.Long : net < 0 ? MarketPosition.Short : MarketPosition.Flat;
            PositionUpdateEventHandler handler = PositionUpdate;
            if (handler != null)
                handler(this, new PositionUpdateEventArgs(instrument, side, Math.Abs(net)));
        }
    }

    public class MasterInstrument
    {
        double tickSize;

        public MasterInstrument(double tickSize)
        {
            this.tickSize = tickSize;
        }

        public double TickSize
        {
            get { return tickSize; }
        }

        /// <summary>
        /// The price rounded to the nearest tick.
        /// </summary>
        public double Round2TickSize(double price)
        {
            decimal tick = (decimal)tickSize;
            return (double)(Math.Round((decimal)price / tick) * tick);
        }
    }

    public class Instrument
    {
        string fullName;
        MasterInstrument masterInstrument;

        public Instrument(string fullName, double tickSize)
        {
            this.fullName = fullName;
            this.masterInstrument = new MasterInstrument(tickSize);
        }

        public string FullName
        {
            get { return fullName; }
        }

        public MasterInstrument MasterInstrument
        {
            get { return masterInstrument; }
        }
    }
}
