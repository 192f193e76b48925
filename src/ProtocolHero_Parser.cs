/*
 * Routes an incoming ReaL.Protocol object to a type-specific handler. It compares the object's
 * repository_id() string against the fully qualified names of the hero message classes, casts it
 * to the matching class and calls that class's virtual Parse method with the caller's arg. Every
 * handler here only writes a "no parser" line to the console, so a subclass supplies behavior by
 * overriding the handlers it needs and leaving the rest. The generic T is never inspected and
 * reaches the handler unchanged. ProtocolParse is the single entry point and keeps no state
 * between calls.
 */
using WD_ProtocolHero;

/// <summary>
/// Generic over whatever context type the caller wants handed to each handler; the class has no
/// fields, so one instance can serve any number of dispatch calls.
/// </summary>
public class ProtocolHero_Parser<T>
{
	public ProtocolHero_Parser()
	{
	}
	
	/// <summary>
	/// Returns true whenever the id names one of the hero messages listed below, even if the
	/// matching handler is the base version that only logs. It returns false only for an
	/// unrecognized id, so a caller cannot use the result to tell whether a handler was actually
	/// overridden.
	/// </summary>
	public bool ProtocolParse(ReaL.Protocol protocol, T arg)
	{
		// Starts true so that only the default branch has to change it.
		bool bResult = true;

		// Each case string must equal, character for character, what the concrete class's
		// repository_id() returns, including the namespace and the GCS or GSC prefix; a mismatch
		// sends the message to the default branch. The explicit cast after a match throws
		// InvalidCastException if an object reports an id that belongs to a different class.
		switch(protocol.repository_id())
		{
		// Messages come in REQ, ACK and NAK triples for each hero operation, and the cases keep
		// that grouping, so a new operation is added as three adjacent cases plus three handlers.
		case "WD_ProtocolHero.CGS_HERO_LEVEUP_REQ":
			this.ParseCGS_HERO_LEVEUP_REQ((CGS_HERO_LEVEUP_REQ)protocol, arg);
			break;
		// The level-up ACK and NAK use the GCS prefix, unlike the GSC prefix of later operations;
		// this string matches the id returned by GCS_HERO_LEVEUP_ACK, so it has to stay as
		// written.
		case "WD_ProtocolHero.GCS_HERO_LEVEUP_ACK":
			this.ParseGCS_HERO_LEVEUP_ACK((GCS_HERO_LEVEUP_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GCS_HERO_LEVEUP_NAK":
			this.ParseGCS_HERO_LEVEUP_NAK((GCS_HERO_LEVEUP_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_HERO_COMPOSE_REQ":
			this.ParseCGS_HERO_COMPOSE_REQ((CGS_HERO_COMPOSE_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK":
			this.ParseGSC_HERO_COMPOSE_ACK((GSC_HERO_COMPOSE_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_COMPOSE_NAK":
			this.ParseGSC_HERO_COMPOSE_NAK((GSC_HERO_COMPOSE_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_HERO_STRENGTH_REQ":
			this.ParseCGS_HERO_STRENGTH_REQ((CGS_HERO_STRENGTH_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_STRENGTH_ACK":
			this.ParseGSC_HERO_STRENGTH_ACK((GSC_HERO_STRENGTH_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_STRENGTH_NAK":
			this.ParseGSC_HERO_STRENGTH_NAK((GSC_HERO_STRENGTH_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ":
			this.ParseCGS_HERO_EVOLUTION_REQ((CGS_HERO_EVOLUTION_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK":
			this.ParseGSC_HERO_EVOLUTION_ACK((GSC_HERO_EVOLUTION_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK":
			this.ParseGSC_HERO_EVOLUTION_NAK((GSC_HERO_EVOLUTION_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ":
			this.ParseCGS_HERO_TRANSCENDENCE_REQ((CGS_HERO_TRANSCENDENCE_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK":
			this.ParseGSC_HERO_TRANSCENDENCE_ACK((GSC_HERO_TRANSCENDENCE_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK":
			this.ParseGSC_HERO_TRANSCENDENCE_NAK((GSC_HERO_TRANSCENDENCE_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ":
			this.ParseCGS_REGISTER_TEAM_SLOT_REQ((CGS_REGISTER_TEAM_SLOT_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK":
			this.ParseGSC_REGISTER_TEAM_SLOT_ACK((GSC_REGISTER_TEAM_SLOT_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK":
			this.ParseGSC_REGISTER_TEAM_SLOT_NAK((GSC_REGISTER_TEAM_SLOT_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ":
			this.ParseCGS_CLEAR_TEAM_SLOT_REQ((CGS_CLEAR_TEAM_SLOT_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK":
			this.ParseGSC_CLEAR_TEAM_SLOT_ACK((GSC_CLEAR_TEAM_SLOT_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK":
			this.ParseGSC_CLEAR_TEAM_SLOT_NAK((GSC_CLEAR_TEAM_SLOT_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_CHANGE_LEADER_REQ":
			this.ParseCGS_CHANGE_LEADER_REQ((CGS_CHANGE_LEADER_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK":
			this.ParseGSC_CHANGE_LEADER_ACK((GSC_CHANGE_LEADER_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK":
			this.ParseGSC_CHANGE_LEADER_NAK((GSC_CHANGE_LEADER_NAK)protocol, arg);
			break;
		// Altar and keeper operations come as register and cancel pairs, and each has its own REQ,
		// ACK and NAK triple with its own handlers.
		case "WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ":
			this.ParseCGS_REGISTER_ALTAR_HERO_REQ((CGS_REGISTER_ALTAR_HERO_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK":
			this.ParseGSC_REGISTER_ALTAR_HERO_ACK((GSC_REGISTER_ALTAR_HERO_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK":
			this.ParseGSC_REGISTER_ALTAR_HERO_NAK((GSC_REGISTER_ALTAR_HERO_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ":
			this.ParseCGS_CANCEL_ALTAR_HERO_REQ((CGS_CANCEL_ALTAR_HERO_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK":
			this.ParseGSC_CANCEL_ALTAR_HERO_ACK((GSC_CANCEL_ALTAR_HERO_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK":
			this.ParseGSC_CANCEL_ALTAR_HERO_NAK((GSC_CANCEL_ALTAR_HERO_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ":
			this.ParseCGS_HERO_DECOMPOSITION_REQ((CGS_HERO_DECOMPOSITION_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK":
			this.ParseGSC_HERO_DECOMPOSITION_ACK((GSC_HERO_DECOMPOSITION_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK":
			this.ParseGSC_HERO_DECOMPOSITION_NAK((GSC_HERO_DECOMPOSITION_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ":
			this.ParseCGS_REGISTER_KEEPER_REQ((CGS_REGISTER_KEEPER_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK":
			this.ParseGSC_REGISTER_KEEPER_ACK((GSC_REGISTER_KEEPER_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK":
			this.ParseGSC_REGISTER_KEEPER_NAK((GSC_REGISTER_KEEPER_NAK)protocol, arg);
			break;
		case "WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ":
			this.ParseCGS_CANCEL_KEEPER_REQ((CGS_CANCEL_KEEPER_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK":
			this.ParseGSC_CANCEL_KEEPER_ACK((GSC_CANCEL_KEEPER_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK":
			this.ParseGSC_CANCEL_KEEPER_NAK((GSC_CANCEL_KEEPER_NAK)protocol, arg);
			break;
		// For example, an object whose repository_id() returns
		// "WD_ProtocolHero.CGS_HERO_RECOVERY_REQ" lands here, is cast to CGS_HERO_RECOVERY_REQ and
		// reaches ParseCGS_HERO_RECOVERY_REQ, after which ProtocolParse returns true.
		case "WD_ProtocolHero.CGS_HERO_RECOVERY_REQ":
			this.ParseCGS_HERO_RECOVERY_REQ((CGS_HERO_RECOVERY_REQ)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_RECOVERY_ACK":
			this.ParseGSC_HERO_RECOVERY_ACK((GSC_HERO_RECOVERY_ACK)protocol, arg);
			break;
		case "WD_ProtocolHero.GSC_HERO_RECOVERY_NAK":
			this.ParseGSC_HERO_RECOVERY_NAK((GSC_HERO_RECOVERY_NAK)protocol, arg);
			break;
		// Unknown ids are logged with the same "no parser" text the base handlers use, so console
		// output alone cannot distinguish an unrecognized id from a known id with no override;
		// only the false return can.
		default:
        	System.Console.WriteLine("no parser "+protocol.repository_id());
        	bResult = false;
			break;
		}

		return bResult;
	}

	/// <summary>
	/// This is the pattern shared by all handlers below: it ignores arg and only logs the message
	/// id, so overriding it in a subclass is how this message gets behavior. The override receives
	/// the already-cast concrete type, so it can read the message's fields without another cast.
	/// </summary>
	public virtual void ParseCGS_HERO_LEVEUP_REQ( CGS_HERO_LEVEUP_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	/// <summary>
	/// The name keeps the GCS prefix of its message class, so an override must be named
	/// ParseGCS_HERO_LEVEUP_ACK exactly; a subclass method with any other name is never called by
	/// ProtocolParse.
	/// </summary>
	public virtual void ParseGCS_HERO_LEVEUP_ACK( GCS_HERO_LEVEUP_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	/// <summary>
	/// The same GCS naming rule as the ACK handler above applies to this NAK handler.
	/// </summary>
	public virtual void ParseGCS_HERO_LEVEUP_NAK( GCS_HERO_LEVEUP_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_HERO_COMPOSE_REQ( CGS_HERO_COMPOSE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_COMPOSE_ACK( GSC_HERO_COMPOSE_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_COMPOSE_NAK( GSC_HERO_COMPOSE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_HERO_STRENGTH_REQ( CGS_HERO_STRENGTH_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_STRENGTH_ACK( GSC_HERO_STRENGTH_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_STRENGTH_NAK( GSC_HERO_STRENGTH_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_HERO_EVOLUTION_REQ( CGS_HERO_EVOLUTION_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_EVOLUTION_ACK( GSC_HERO_EVOLUTION_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_EVOLUTION_NAK( GSC_HERO_EVOLUTION_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_HERO_TRANSCENDENCE_REQ( CGS_HERO_TRANSCENDENCE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_TRANSCENDENCE_ACK( GSC_HERO_TRANSCENDENCE_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_TRANSCENDENCE_NAK( GSC_HERO_TRANSCENDENCE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	/// <summary>
	/// An override may call this base method to keep the console trace, since the base does nothing
	/// else.
	/// </summary>
	public virtual void ParseCGS_REGISTER_TEAM_SLOT_REQ( CGS_REGISTER_TEAM_SLOT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_REGISTER_TEAM_SLOT_ACK( GSC_REGISTER_TEAM_SLOT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_REGISTER_TEAM_SLOT_NAK( GSC_REGISTER_TEAM_SLOT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_CLEAR_TEAM_SLOT_REQ( CGS_CLEAR_TEAM_SLOT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CLEAR_TEAM_SLOT_ACK( GSC_CLEAR_TEAM_SLOT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CLEAR_TEAM_SLOT_NAK( GSC_CLEAR_TEAM_SLOT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_CHANGE_LEADER_REQ( CGS_CHANGE_LEADER_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CHANGE_LEADER_ACK( GSC_CHANGE_LEADER_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CHANGE_LEADER_NAK( GSC_CHANGE_LEADER_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	/// <summary>
	/// Overrides are chosen per message, so a subclass can handle only the ACK of an operation and
	/// leave its REQ and NAK on the logging default.
	/// </summary>
	public virtual void ParseCGS_REGISTER_ALTAR_HERO_REQ( CGS_REGISTER_ALTAR_HERO_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_REGISTER_ALTAR_HERO_ACK( GSC_REGISTER_ALTAR_HERO_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_REGISTER_ALTAR_HERO_NAK( GSC_REGISTER_ALTAR_HERO_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_CANCEL_ALTAR_HERO_REQ( CGS_CANCEL_ALTAR_HERO_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CANCEL_ALTAR_HERO_ACK( GSC_CANCEL_ALTAR_HERO_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CANCEL_ALTAR_HERO_NAK( GSC_CANCEL_ALTAR_HERO_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	/// <summary>
	/// Handlers run synchronously inside ProtocolParse, so an exception thrown by an override
	/// propagates to the ProtocolParse caller and its true result is never returned.
	/// </summary>
	public virtual void ParseCGS_HERO_DECOMPOSITION_REQ( CGS_HERO_DECOMPOSITION_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_DECOMPOSITION_ACK( GSC_HERO_DECOMPOSITION_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_DECOMPOSITION_NAK( GSC_HERO_DECOMPOSITION_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_REGISTER_KEEPER_REQ( CGS_REGISTER_KEEPER_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_REGISTER_KEEPER_ACK( GSC_REGISTER_KEEPER_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_REGISTER_KEEPER_NAK( GSC_REGISTER_KEEPER_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_CANCEL_KEEPER_REQ( CGS_CANCEL_KEEPER_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CANCEL_KEEPER_ACK( GSC_CANCEL_KEEPER_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_CANCEL_KEEPER_NAK( GSC_CANCEL_KEEPER_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseCGS_HERO_RECOVERY_REQ( CGS_HERO_RECOVERY_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	public virtual void ParseGSC_HERO_RECOVERY_ACK( GSC_HERO_RECOVERY_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}

	/// <summary>
	/// This is the last handler of the set. Adding a new message needs both a case in ProtocolParse
	/// and a virtual handler here, since a handler without a case is never reached.
	/// </summary>
	public virtual void ParseGSC_HERO_RECOVERY_NAK( GSC_HERO_RECOVERY_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser "+protocol.repository_id());
	}
}
