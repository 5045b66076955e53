namespace SelviVio
{
  /// <summary>
  /// Message codes shared by client and server. Both sides must use identical values, and the code
  /// number groups the kind of message.
  /// </summary>
  public static class StreamMessage
  {

    /// <summary>
    /// Codes 900 to 999 are errors. Everything from OK = 1000 upward is a success reply or a
    /// request.
    /// </summary>
    public const int ERROR = 900;
    public const int BACKUP_ERROR = 901;
    public const int ERROR_NOT_LOGGED_IN = 910;

    /// <summary>
    /// The 990 to 999 block covers specific session, database and file failures, below the success
    /// range.
    /// </summary>
    public const int ERROR_SESSION_NOT_AVAILABLE = 990;
    public const int ERROR_KEYBUILD = 991;
    public const int ERROR_REVISE_BUSY = 992;
    public const int ERROR_INITDB = 993;
    public const int ERROR_ZIP = 994;
    public const int ERROR_INVALID_DBNAVN = 995;
    public const int ERROR_INSTALLDB = 996;
    public const int ERROR_UPGRADEDB = 997;
    public const int ERROR_UNZIP = 998;
    public const int ERROR_READFILE = 999;

    /// <summary>
    /// Success replies: OK = 1000, and YES/NO = 1100/1101 for yes-or-no questions.
    /// </summary>
    public const int OK = 1000;
    public const int YES = 1100;
    public const int NO = 1101;

    // get
    // returnerer selve objektet som inneholder det aktuelle datat
    public const int GET_DBVERSION = 1700; // Henter denne databasens versjon, returnerer versjonsstrengen
    public const int GET_FIRMANAVN = 1701; // Henter denne databasens firmanavn, returnerer navnestrengen
    public const int GET_DEFINEDDBVERSION = 1702; // Henter den DB-versjonen denne Cordelversjonen kjenner til,

    /// <summary>
    /// The 2000 block handles copying, installing and upgrading a copy database. Several replies
    /// continue a multi-step exchange instead of finishing it.
    /// </summary>
    public const int INSTALL_KOPIDB = 2000;   // installerer kopi-databasen, responsen blir STARTUPGRADEDB eller ERROR
    /// <summary>
    /// Call repeatedly until OK arrives. Each NEXTFILE reply means another piece remains.
    /// </summary>
    public const int GET_KOPIDB = 2001;  // henter neste bidt av kopi-databasen, responsen kan bli OK (ingen filer igjen på server) eller NEXTFILE
    public const int CREATE_KOPIDB = 2002; // Creates a copy of the database and compresses, returns OK or ERROR
    public const int REMOVEDB_SILENT = 2003; // Removes DB Silently if exists. No elevated rights is required.
    public const int START_UPGRADE_DB = 2004;

    public const int UPGRADE_COMPLETED = 2005; // upgrade database completed
    public const int UPGRADE_BEGINTASK = 2006; // begin step in upgrade-DB process
    public const int RUN_KEYBUILD = 2007; // kjør keybuild
    public const int START_UPGRADE_DB_2 = 2008; // begynn å oppgradere databasen (steg 2, opptil 2GB)

    /// <summary>
    /// The 3000 block covers backup of the main database.
    /// </summary>
    public const int BACKUP_MAINDB = 3000; // kopierer indreksdatafilene, blob-datafilene og logfilen til datasesjonskatalogen, returnerer OK når fil ikke er mindre enn 3 minutter gammel ellers ERROR
    public const int BACKUP_MAINDB_TO_MELREFEN = 3001; // Backup database to Cordelserver

    /// <summary>
    /// A file moves in repeated steps. RECEIVENEXT or SENDNEXT keeps the exchange going until OK or
    /// ERROR ends it.
    /// </summary>
    public const int RECEIVE_FILE = 4000;  // send fil fom, returnerer RECEIVENEXT når mer gjenstår, eller OK når filen er ferdig overført
    public const int SEND_FILE = 4001; // mottar fil fom(metadata), returnerer SENDNEXT når mer gjenstår, eller ERROR ved feiling

    public const int GET_ALL_CUSTOMERS = 4002; // Henter alle kundenavn og databaser, returnerer STREAMMESSAGE med Dictionary<string, DbName>
    public const int GET_ACTIVE_USERS = 4003; // Henter alle aktive brukere, returnerer STREAMMESSAGE med Dictionary<string, DbName>
    public const int KILL_USER = 4004; // Drepp en bruker

    public const int GET_LOGGERSTATUS = 4010; // returnerer loggers status som en String eller ERROR (email 'må' være logget på for a vite det)
    public const int START_LOGGER = 4011; // returnerer OK at loggeren ble startet eller ERROR ved feiling (email 'må' være logget på for a kunne starte opp loggeren)
    public const int STOPP_LOGGER = 4012; // returnerer OK at loggeren ble stopet eller ERROR ved feiling (email 'må' være logget på for a kunne start opp loggeren)
    public const int START_DBREPAIR = 4013; // dbrepair

    // Generic responses
    public const int NORMAL_OBJECT = 4050;    // returnerer et standard BinaryFormatter-serialisert objekt
    /// <summary>
    /// The 4050 block covers general replies. A big read is spread over several messages and closed
    /// by END_BIG_READRESULT = 4055.
    /// </summary>
    public const int BIG_READRESULT = 4051;  // returnerer objekt datastrukturen BigReadResult (gir flere repsonser)
    /// <summary>
    /// A streamed read starts with this code, continues with NEXT_RESULTCHUNK and ends with
    /// END_READCOMMANDRESULT.
    /// </summary>
    public const int BEGIN_READCOMMANDRESULT = 4052; // returnerer første ReadCommandResult i en strøm av slike
    public const int END_READCOMMANDRESULT = 4053; // returnerer et ReadCommandResult som bekrefter at leseoperasjonen er ferdig eller ERROR
    public const int NEXT_RESULTCHUNK = 4054; // Neste ReadCommandResult i strømmen er klar
    public const int END_BIG_READRESULT = 4055; // returnerer STREAMMESSAGE med BigReadResult-objektet som bekrefter at leseoperasjonen er ferdig.

    public const int IS_BACKED_UP_TO_MELREFEN = 4056; // Se om DB er backed opp til Cordelserveren

    /// <summary>
    /// The 5000 block holds session-level requests such as read, commit, disconnect and ping.
    /// </summary>
    public const int READ = 5003; // krever string command og STREAMMESSAGE med ReadParameters - returnerer BEGIN_READCOMMANDRESULT og ReadCommandResult N ganger, mens resten av resultatet konverteres av NEXT_RESULTCHUNK til strømmen over sløyfefilen.
    public const int COMMIT = 5004; // returner en melrefenWebserver-update (med de nye id'ene]
    /// <summary>
    /// After this reply the stream can no longer be used, so any later request needs a new
    /// connection.
    /// </summary>
    public const int DISCONNECT = 5005; // returnerer OK og lukker streamen (strømmen kan ikke brukes igjen)
    public const int PING = 5006; // returnerer OK som ikke gjør noen ting

    public const int INIT = 5007; // Sends a username and Password. return status of the download
    public const int DOWNLOAD_DOCUMENT = 5008; // Downloads a document to the client
    public const int UPLOAD_DOCUMENT = 5009; // UploadsA document to the server

    public const int GET_SERVERVERSION = 5010; // Gets the server version installed on the server.

    /// <summary>
    /// The command field carries a ServerCommandCode value, e.g. 7 for HentServerKlokke.
    /// </summary>
    public const int EXECUTE_SERVERCOMMAND = 5011; // Krever ServerCommandCode i 'command' mens ParameterDictionary holder parametre som krevs.
  }
}
