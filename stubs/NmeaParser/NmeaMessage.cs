// Stand-in for NmeaParser (not served here): NMEA 0183 sentence parsing with a registry of
// message types. "$TTSSS,f1,f2*hh" is split into the type "TTSSS" and its fields; the
// checksum, when present, must match. A type registered as "--SSS" serves every talker.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace NmeaParser
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class NmeaMessageTypeAttribute : Attribute
    {
        public NmeaMessageTypeAttribute(string nmeaType)
        {
            NmeaType = nmeaType;
        }

        public string NmeaType { get; }
    }

    public abstract class NmeaMessage
    {
        private static readonly Dictionary<string, ConstructorInfo> messageTypes = new Dictionary<string, ConstructorInfo>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        static NmeaMessage()
        {
            foreach (var type in typeof(NmeaMessage).GetTypeInfo().Assembly.DefinedTypes)
            {
                if (type.IsSubclassOf(typeof(NmeaMessage)) && type.GetCustomAttribute<NmeaMessageTypeAttribute>() != null)
                    RegisterNmeaMessage(type, null, true);
            }
        }

        protected NmeaMessage(string messageType, string[] messageParts)
        {
            MessageType = messageType;
            MessageParts = messageParts;
            Timestamp = clock.Elapsed.TotalMilliseconds;
        }

        /// <summary>Talker and sentence, for example "GPGGA".</summary>
        internal string MessageType { get; }

        internal string[] MessageParts { get; }

        /// <summary>Milliseconds on a monotonic clock at which the message was parsed.</summary>
        public double Timestamp { get; }

        /// <summary>
        /// Registers a message type under its attribute's name, or under nmeaType when that is
        /// given. Registering another type under a taken name throws unless replace is true.
        /// </summary>
        public static void RegisterNmeaMessage(TypeInfo messageType, string nmeaType, bool replace)
        {
            if (string.IsNullOrEmpty(nmeaType))
                nmeaType = messageType.GetCustomAttribute<NmeaMessageTypeAttribute>()?.NmeaType;
            if (string.IsNullOrEmpty(nmeaType))
                throw new ArgumentException("No NMEA message type given for " + messageType.Name);
            var ctor = messageType.DeclaredConstructors.FirstOrDefault(c => !c.IsStatic &&
                c.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(string), typeof(string[]) }));
            if (ctor == null)
                throw new ArgumentException(messageType.Name + " has no (string, string[]) constructor");
            lock (messageTypes)
            {
                ConstructorInfo existing;
                if (!replace && messageTypes.TryGetValue(nmeaType, out existing) && existing.DeclaringType != messageType.AsType())
                    throw new InvalidOperationException("NMEA message type " + nmeaType + " is already registered");
                messageTypes[nmeaType] = ctor;
            }
        }

        /// <summary>Parses one sentence, with or without its line ending.</summary>
        public static NmeaMessage Parse(string message)
        {
            // Only the sentence text is taken; the library's Parse also accepts a previous
            // sentence to merge multi-part messages into, and a flag that skips the checksum test.
            message = message?.Trim();
            if (string.IsNullOrEmpty(message) || (message[0] != '$' && message[0] != '!'))
                throw new ArgumentException("Invalid NMEA message: " + message);
            string body = message.Substring(1);
            int star = body.LastIndexOf('*');
            if (star >= 0)
            {
                int given;
                if (!int.TryParse(body.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given))
                    throw new ArgumentException("Invalid checksum in NMEA message: " + message);
                body = body.Substring(0, star);
                int sum = 0;
                foreach (char c in body)
                    sum ^= c;
                if (sum != given)
                    throw new ArgumentException("Checksum failure in NMEA message: " + message);
            }
            string[] fields = body.Split(',');
            string type = fields[0];
            string[] parts = fields.Skip(1).ToArray();
            ConstructorInfo ctor;
            lock (messageTypes)
            {
                if (!messageTypes.TryGetValue(type, out ctor) && type.Length > 2)
                    messageTypes.TryGetValue("--" + type.Substring(2), out ctor);
            }
            if (ctor == null)
                return new UnknownMessage(type, parts);
            try
            {
                return (NmeaMessage)ctor.Invoke(new object[] { type, parts });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        internal static double ParseDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : double.NaN;
        }

        /// <summary>ddmm.mmmm (or dddmm.mmmm) and hemisphere to signed degrees.</summary>
        internal static double ParseLatLon(string value, string hemisphere)
        {
            double raw = ParseDouble(value);
            if (double.IsNaN(raw))
                return double.NaN;
            double degrees = Math.Floor(raw / 100) + (raw % 100) / 60;
            return (hemisphere == "S" || hemisphere == "W") ? -degrees : degrees;
        }

        /// <summary>hhmmss.ss to a time of day.</summary>
        internal static TimeSpan ParseTime(string value)
        {
            if (value.Length < 6)
                return TimeSpan.Zero;
            return new TimeSpan(int.Parse(value.Substring(0, 2), CultureInfo.InvariantCulture), int.Parse(value.Substring(2, 2), CultureInfo.InvariantCulture), 0)
                + TimeSpan.FromSeconds(ParseDouble(value.Substring(4)));
        }
    }

    /// <summary>A sentence of a type nobody registered.</summary>
    internal class UnknownMessage : NmeaMessage
    {
        public UnknownMessage(string type, string[] messageParts) : base(type, messageParts)
        {
        }
    }
}
