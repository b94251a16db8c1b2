/*
 * Maps one row of the ldp_ld_dados_margem_contribuicao table onto settable properties and writes
 * it back through DbAcess, which takes each SQL string and reports failures in its own Erros list
 * rather than by return value. Lookups (Localizar, Pesquisa and Validar's duplicate check) build
 * their WHERE clauses by string concatenation, with quotes doubled by Escapar. Inserts, updates
 * and deletes pass their values as named parameters instead. Localizar loads the first matching
 * row into the properties through CarregaAtributos, and the DataSet it keeps is what Modificar
 * later requires. IncluiDados drives the whole cycle from one fixed-width text record: it parses
 * the key, then either deletes the row or looks it up and updates or inserts it.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas
{
	/// <summary>
	/// One instance holds one record at a time. Modificar and Excluir identify it by nine columns:
	/// codEstabel, serie, nrNotaFis, nrSeqFat, itCodigo, serieDocto, nroDocto, natOperacao and
	/// sequencia.
	/// </summary>
	public class ldDadosMargemContribuicao
	{
		/// <summary>
		/// Shared by every query method. Validar overwrites it during Incluir, so each method
		/// assigns it again after validation instead of relying on an earlier value.
		/// </summary>
		private string Sql = "";
		/// <summary>
		/// A single DbAcess is kept for the object's lifetime. Its Erros list is read after every
		/// call; most methods copy only its first entry, while Validar copies all of them.
		/// </summary>
		private DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Holds the result of the last Localizar or Pesquisa. Modificar's validation checks only
		/// that it has a table with at least one row, so either call satisfies it.
		/// </summary>
		private DataSet DsLdDadosMargemContribuicao = new DataSet();
		/// <summary>
		/// Collected messages, cleared at the start of each write or lookup and exposed through the
		/// Erro property.
		/// </summary>
		private ArrayList Erros = new ArrayList();
		private Funcoes Funcoes = new Funcoes();

		private string _nrNotaFis = "";
		private string _serie = "";
		private string _codEstabel = "";
		private string _itCodigo = "";
		private string _serieDocto = "";
		private string _nroDocto = "";
		private string _natOperacao = "";
		private decimal _qtFaturada = 0;
		private decimal _vlMercLiq = 0;
		private decimal _cpv= 0;
		private decimal _frete = 0;
		private decimal _logistica = 0;
		private decimal _descFin = 0;
		private decimal _comissao = 0;
		private decimal _percCres = 0;
		private decimal _icms = 0;
		private decimal _pis = 0;
		private decimal _cofins = 0;
		private decimal _armazenagem = 0;
		private decimal _dfMatriz = 0;
		private decimal _dfRegional = 0;
		private decimal _royalt = 0;
		private decimal _descFinAdd = 0;
		private int _codEmitente = 0;
		private int _nrSeqFat = 0;
		/// <summary>
		/// A value of 0 changes the lookups: Localizar, Pesquisa and the duplicate check then
		/// ignore serieDocto, nroDocto, natOperacao and sequencia.
		/// </summary>
		private int _sequencia = 0;
		private int _codCanal = 0;
		private int _codRegiao = 0;
		private int _codArea = 0;
		private int _codSubCanal = 0;
		private int _codSetor = 0;
		/// <summary>
		/// Both dates hold DateTime's default value until they are set or loaded, and that value is
		/// what Incluir and Modificar send if no date was given.
		/// </summary>
		private DateTime _dtEmisNota;
		private DateTime _dtCancela;

		public ldDadosMargemContribuicao()
		{
		}

		#region Incluir
		/// <summary>
		/// Inserts the current property values as a new row after Validar confirms that no matching
		/// key exists. Returns false, with a message in Erro, if validation or the insert fails.
		/// </summary>
		public bool Incluir( string Banco )
		{
			Erros.Clear();

			if ( !Validar( "add",Banco ))
				return false;

			// Assigned after Validar runs, because Validar reuses this.Sql for its duplicate-check
			// SELECT.
			this.Sql= "INSERT INTO ldp_ld_dados_margem_contribuicao "+
				"(codEstabel, serie, nrNotaFis, nrSeqFat, itCodigo, "+
				"serieDocto,  nroDocto, natOperacao, sequencia, codEmitente, "+
				"dtEmisNota, dtCancela, codCanal, codRegiao, codArea, codSubCanal, "+
				" codSetor, qtFaturada, vlMercLiq, cpv, frete, logistica, descFin, "+
				"comissao, percCres, icms, pis, cofins, armazenagem, dfMatriz, dfRegional, "+
				"royalt, descFinAdd) "+
				"     VALUES                  "+
				"(@codEstabel,@serie,@nrNotaFis,@nrSeqFat,@itCodigo,"+
				"                              @serieDocto,@nroDocto,@natOperacao,@sequencia,@codEmitente,@dtEmisNota,"+
				"                              @dtCancela,@codCanal,@codRegiao,@codArea,@codSubCanal,"+
				"@codSetor,@qtFaturada,@vlMercLiq,"+
				"                              @cpv,@frete,@logistica,@descFin,@comissao,@percCres,@icms,@pis,@cofins,@armazenagem,@dfMatriz,"+
				"                              @dfRegional,@royalt,@descFinAdd) ";

			// Values are bound as parameters here, so text is not passed through Escapar.
			dbAcess.addParam("@codEstabel",this.codEstabel);
			dbAcess.addParam("@serie",this.serie);
			dbAcess.addParam("@nrNotaFis",this.nrNotaFis);
			dbAcess.addParam("@nrSeqFat",this.nrSeqFat);
			dbAcess.addParam("@itCodigo",this.itCodigo);
			dbAcess.addParam("@serieDocto",this.serieDocto);
			dbAcess.addParam("@nroDocto",this.nroDocto);
			dbAcess.addParam("@natOperacao",this.natOperacao);
			dbAcess.addParam("@sequencia",this.sequencia);
			dbAcess.addParam("@codEmitente",this.codEmitente);
			dbAcess.addParam("@dtEmisNota",this.dtEmisNota);
			dbAcess.addParam("@dtCancela",this.dtCancela);
			dbAcess.addParam("@codCanal",this.codCanal);
			dbAcess.addParam("@codRegiao",this.codRegiao);
			dbAcess.addParam("@codArea",this.codArea);
			dbAcess.addParam("@codSubCanal",this.codSubCanal);
			dbAcess.addParam("@codSetor",this.codSetor);
			dbAcess.addParam("@qtFaturada",this.qtFaturada);
			dbAcess.addParam("@vlMercLiq",this.vlMercLiq);
			dbAcess.addParam("@cpv",this.cpv);
			dbAcess.addParam("@frete",this.frete);
			dbAcess.addParam("@logistica",this.logistica);
			dbAcess.addParam("@descFin",this.descFin);
			dbAcess.addParam("@comissao",this.comissao);
			dbAcess.addParam("@percCres",this.percCres);
			dbAcess.addParam("@icms",this.icms);
			dbAcess.addParam("@pis",this.pis);
			dbAcess.addParam("@cofins",this.cofins);
			dbAcess.addParam("@armazenagem",this.armazenagem);
			dbAcess.addParam("@dfMatriz",this.dfMatriz);
			dbAcess.addParam("@dfRegional",this.dfRegional);
			dbAcess.addParam("@royalt",this.royalt);
			dbAcess.addParam("@descFinAdd",this.descFinAdd);
			// The return value is not read. Success is decided only by whether dbAcess.Erros is
			// empty, and only its first message is kept.
			dbAcess.execQueryUpdate(Sql,Banco);

			if ( dbAcess.Erros.Count > 0 ) {
				Erros.Add( "ExtEmitente.Incluir: " + dbAcess.Erros[0].ToString() );
				return false;
			}
			return true;
		}
		#endregion

		#region Modificar
		/// <summary>
		/// Updates every non-key column of the row that matches all nine key columns. Validar
		/// requires that Localizar or Pesquisa has already left a non-empty result. The key used is
		/// whatever the properties hold now.
		/// </summary>
		public bool Modificar( string Banco )
		{
			Erros.Clear();

			if ( !Validar( "mod",Banco ))
				return false;


			// All nine key columns are always in this WHERE clause, even when sequencia is 0,
			// unlike the lookups, which drop the last four in that case.
			this.Sql="UPDATE ldp_ld_dados_margem_contribuicao SET codEmitente=@codEmitente,dtEmisNota=@dtEmisNota,dtCancela=@dtCancela, "+
				"        codCanal=@codCanal,codRegiao=@codRegiao,codArea=@codArea,codSubCanal=@codSubCanal, "+
				"        codSetor=@codSetor,qtFaturada=@qtFaturada,vlMercLiq=@vlMercLiq,cpv=@cpv, "+
				"        frete=@frete,logistica=@logistica,descFin=@descFin,comissao=@comissao,percCres=@percCres, "+
				"        icms=@icms,pis=@pis,cofins=@cofins,armazenagem=@armazenagem,dfMatriz=@dfMatriz, "+
				"        dfRegional=@dfRegional,royalt=@royalt,descFinAdd=@descFinAdd "+
				" WHERE codEstabel=@codEstabel AND serie=@serie AND nrNotaFis=@nrNotaFis AND natOperacao=@natOperacao  "+
				"  AND nrSeqFat=@nrSeqFat AND itCodigo=@itCodigo AND serieDocto=@serieDocto AND nroDocto=@nroDocto "+
				" AND sequencia=@sequencia ";


			dbAcess.addParam("@codEstabel",this.codEstabel);
			dbAcess.addParam("@serie",this.serie);
			dbAcess.addParam("@nrNotaFis",this.nrNotaFis);
			dbAcess.addParam("@nrSeqFat",this.nrSeqFat);
			dbAcess.addParam("@itCodigo",this.itCodigo);
			dbAcess.addParam("@serieDocto",this.serieDocto);
			dbAcess.addParam("@nroDocto",this.nroDocto);
			dbAcess.addParam("@natOperacao",this.natOperacao);
			dbAcess.addParam("@sequencia",this.sequencia);
			dbAcess.addParam("@codEmitente",this.codEmitente);
			dbAcess.addParam("@dtEmisNota",this.dtEmisNota);
			dbAcess.addParam("@dtCancela",this.dtCancela);
			dbAcess.addParam("@codCanal",this.codCanal);
			dbAcess.addParam("@codRegiao",this.codRegiao);
			dbAcess.addParam("@codArea",this.codArea);
			dbAcess.addParam("@codSubCanal",this.codSubCanal);
			dbAcess.addParam("@codSetor",this.codSetor);
			dbAcess.addParam("@qtFaturada",this.qtFaturada);
			dbAcess.addParam("@vlMercLiq",this.vlMercLiq);
			dbAcess.addParam("@cpv",this.cpv);
			dbAcess.addParam("@frete",this.frete);
			dbAcess.addParam("@logistica",this.logistica);
			dbAcess.addParam("@descFin",this.descFin);
			dbAcess.addParam("@comissao",this.comissao);
			dbAcess.addParam("@percCres",this.percCres);
			dbAcess.addParam("@icms",this.icms);
			dbAcess.addParam("@pis",this.pis);
			dbAcess.addParam("@cofins",this.cofins);
			dbAcess.addParam("@armazenagem",this.armazenagem);
			dbAcess.addParam("@dfMatriz",this.dfMatriz);
			dbAcess.addParam("@dfRegional",this.dfRegional);
			dbAcess.addParam("@royalt",this.royalt);
			dbAcess.addParam("@descFinAdd",this.descFinAdd);
			dbAcess.execQueryUpdate(Sql,Banco);
			if ( dbAcess.Erros.Count > 0 ) {
				Erros.Add( "ldDadosMargemContribuicao.Modificar: " + dbAcess.Erros[0].ToString() );
				return false;
			}
			return true;
		}
		#endregion

		#region Excluir
		/// <summary>
		/// Deletes the row that matches all nine key columns. Validar performs no check for "del",
		/// so the statement goes straight to the database.
		/// </summary>
		public bool Excluir( string Banco )
		{
			Erros.Clear();

			if ( !Validar( "del",Banco ))
				return false;

			this.Sql = " DELETE FROM ldp_ld_dados_margem_contribuicao "+
				" WHERE codEstabel=@codEstabel AND serie=@serie AND nrNotaFis=@nrNotaFis AND natOperacao=@natOperacao  "+
				"  AND nrSeqFat=@nrSeqFat AND itCodigo=@itCodigo AND serieDocto=@serieDocto AND nroDocto=@nroDocto "+
				" AND sequencia=@sequencia ";

			dbAcess.addParam("@codEstabel",this.codEstabel);
			dbAcess.addParam("@serie",this.serie);
			dbAcess.addParam("@nrNotaFis",this.nrNotaFis);
			dbAcess.addParam("@nrSeqFat",this.nrSeqFat);
			dbAcess.addParam("@itCodigo",this.itCodigo);
			dbAcess.addParam("@serieDocto",this.serieDocto);
			dbAcess.addParam("@nroDocto",this.nroDocto);
			dbAcess.addParam("@natOperacao",this.natOperacao);
			dbAcess.addParam("@sequencia",this.sequencia);
			// As in the other writes, only an entry in dbAcess.Erros counts as failure.
			dbAcess.execQueryUpdate(Sql,Banco);
			if ( dbAcess.Erros.Count > 0 ) {
				Erros.Add( "ldDadosMargemContribuicao.Excluir: " + dbAcess.Erros[0].ToString() );
				return false;
			}
			return true;
		}
		#endregion

		#region Validar
		/// <summary>
		/// Checks the preconditions for the write methods according to Status. "mod" needs a
		/// loaded, non-empty DataSet. "add" runs a duplicate SELECT. Any other value, including
		/// "del", passes. It clears Erros first, so messages from before the call are lost.
		/// </summary>
		private bool Validar( string Status, string Banco )
		{


			Erros.Clear();

			if ( Status == "mod" ) {
				// Tables.Count is 0 on a fresh instance, before any Localizar or Pesquisa has
				// stored a result.
				if (DsLdDadosMargemContribuicao.Tables.Count == 0) {
					Erros.Add( "ldDadosMargemContribuicao.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if (DsLdDadosMargemContribuicao.Tables[0].Rows.Count == 0) {
					Erros.Add( "ldDadosMargemContribuicao.Validar: ldDadosMargemContribuicao nao encontrado")  ;
					return false;
				}
			}

			// Vericar se nao ha registro igual
			if ( Status == "add" ) {
				DataSet ds = new DataSet();


				// Built by concatenation, so each text value goes through Escapar. nrSeqFat is an
				// int and is appended directly.
				this.Sql="SELECT NrNotaFis FROM ldp_ld_dados_margem_contribuicao "+
					" WHERE CodEstabel='"
					+ Escapar(this.codEstabel)
					+ "'  AND Serie='"
					+ Escapar(this.serie)
					+ "'  AND NrNotaFis='"
					+ Escapar(this.nrNotaFis)
					+ "'  AND ItCodigo='"
					+ Escapar(this.itCodigo)
					+ "'  AND NrSeqFat="
					+ this.nrSeqFat;

				// With sequencia 0, only the first five key columns are compared. Example:
				// codEstabel "1", serie "A", nrNotaFis "10", itCodigo "X", nrSeqFat 2 and
				// sequencia 0 reject the insert if any row has those five values, whatever its
				// other four key columns hold.
				if(this.sequencia!=0){

					this.Sql = this.Sql
						+ " AND serieDocto='"
						+ Escapar(this.serieDocto.ToString())
						+ "' AND nroDocto='"
						+ Escapar(this.nroDocto.ToString())
						+ "' AND natOperacao='"
						+ Escapar(this.natOperacao.ToString())
						+ "' AND sequencia="
						+ this.sequencia
						+ " ";
				}
				

				// On a failed query every DbAcess message is copied, not just the first.
				ds = dbAcess.execSql( Sql, Banco );
				if ( dbAcess.Erros.Count > 0 ) {
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				// Tables[0] is read directly, so execSql is expected to return at least one table
				// whenever it reports no error.
				if ( ds.Tables[0].Rows.Count > 0 ) {
					Erros.Add( "ldDadosMargemContribuicao.Validar: ldDadosMargemContribuicao ja cadastrado" );
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Escapar
		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal; for example,
		/// O'BRIEN becomes O''BRIEN. A null input returns null, which string concatenation then
		/// turns into an empty literal.
		/// </summary>
		private string Escapar( string valor )
		{
			if ( valor == null )
				return null;
			return valor.Replace("'","''");
		}
		#endregion

		#region Pesquisa
		/// <summary>
		/// Runs the same lookup as Localizar, but from explicit arguments. It stores the result in
		/// DsLdDadosMargemContribuicao and returns it, or returns null on error. It does not load
		/// the properties, yet it does satisfy Modificar's precondition.
		/// </summary>
		public DataSet Pesquisa
			( 
				string codEstabel,
				string serie,
				string nrNotaFis,
				int nrSeqFat,
				string itCodigo,
				string serieDocto,
				string nroDocto,
				string natOperacao,
				int sequencia,
				string Banco
			)
		{
			Erros.Clear();

			// No text argument may be null, because ToString is called on each one before Escapar.
			this.Sql="SELECT * FROM ldp_ld_dados_margem_contribuicao "
				+ " WHERE codEstabel= '"
				+ Escapar(codEstabel.ToString())
				+ "' AND serie='"
				+ Escapar(serie.ToString())
				+ "' AND nrNotaFis='"
				+ Escapar(nrNotaFis.ToString())
				+ "' AND nrSeqFat="
				+ nrSeqFat.ToString()
				+ " AND itCodigo='"
				+ Escapar(itCodigo.ToString())
				+"' ";

				// Same rule as in Validar: the last four key columns are compared only when
				// sequencia is not 0.
				if(sequencia!=0){
					
					this.Sql = this.Sql
						+ " AND serieDocto='"
						+ Escapar(serieDocto.ToString())
						+ "' AND nroDocto='"
						+ Escapar(nroDocto.ToString())
						+ "' AND natOperacao='"
						+ Escapar(natOperacao.ToString())
						+ "' AND sequencia="
						+ sequencia.ToString()
						+ " ";
				}
			

			DsLdDadosMargemContribuicao = dbAcess.execSql( Sql, Banco );
			if (dbAcess.Erros.Count > 0) {
				Erros.Add( "ldDadosMargemContribuicao.Pesquisar: " + dbAcess.Erros[0].ToString() );
				return null;
			}
			return DsLdDadosMargemContribuicao;
		}
		#endregion

		#region Localizar
		/// <summary>
		/// Looks up the row for the current key properties and, if one is found, loads all
		/// properties from the first row through CarregaAtributos. Returns false when the query
		/// fails or nothing matches, leaving a message in Erro.
		/// </summary>
		public bool Localizar(string Banco)
		{
			this.DsLdDadosMargemContribuicao = new DataSet();
			Erros.Clear();

			// The key properties must not be null, because ToString is called on each one.
			this.Sql="SELECT * FROM ldp_ld_dados_margem_contribuicao "
				+ " WHERE codEstabel= '"
				+ Escapar(codEstabel.ToString())
				+ "' AND serie='"
				+ Escapar(serie.ToString())
				+ "' AND nrNotaFis='"
				+ Escapar(nrNotaFis.ToString())
				+ "' AND nrSeqFat="
				+ nrSeqFat.ToString()
				+ " AND itCodigo='"
				+ Escapar(itCodigo.ToString())
				+"' ";

			// When sequencia is 0 and several rows share the first five key values, all of them
			// are returned. CarregaAtributos takes the first, which sets sequencia and the other
			// key properties from that row.
			if(sequencia!=0){
				
				this.Sql = this.Sql
					+ " AND serieDocto='"
					+ Escapar(serieDocto.ToString())
					+ "' AND nroDocto='"
					+ Escapar(nroDocto.ToString())
					+ "' AND natOperacao='"
					+ Escapar(natOperacao.ToString())
					+ "' AND sequencia="
					+ sequencia.ToString()
					+ " ";
			}

			DsLdDadosMargemContribuicao = dbAcess.execSql( Sql, Banco );
			if (dbAcess.Erros.Count > 0) {
				Erros.Add( "LdDadosMargemContribuicao.Localizar: " + dbAcess.Erros[0].ToString() );
				return false;
			} else {
				// Overwrites every property, key columns included, with the stored values.
				if ( !CarregaAtributos() ) {
					return false;
				}
				return true;
			}
		}
		#endregion

		#region CarregaAtributos
		/// <summary>
		/// Copies row 0 of the first table into the properties through the Funcoes converters; any
		/// further rows are ignored. It fails when there is no table or no row. Any conversion or
		/// missing-column exception becomes a message and a false result, and assignments made
		/// before the failing column stay applied.
		/// </summary>
		private bool CarregaAtributos()
		{
			if (DsLdDadosMargemContribuicao.Tables.Count == 0) {
				Erros.Add( "LdDadosMargemContribuicao.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if (DsLdDadosMargemContribuicao.Tables[0].Rows.Count == 0) {
				Erros.Add( "LdDadosMargemContribuicao.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			try
			{
				this.codEstabel=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codEstabel"]);
				this.serie=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["serie"]);
				this.nrNotaFis=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["nrNotaFis"]);
				this.nrSeqFat=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["nrSeqFat"]);
				this.itCodigo=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["itCodigo"]);
				this.serieDocto=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["serieDocto"]);
				this.nroDocto=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["nroDocto"]);
				this.natOperacao=Funcoes.getString(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["natOperacao"]);
				this.sequencia=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["sequencia"]);
				this.codEmitente=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codEmitente"]);
				this.dtEmisNota=Funcoes.convData(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["dtEmisNota"]);
				this.dtCancela=Funcoes.convData(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["dtCancela"]);
				this.codCanal=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codCanal"]);
				this.codRegiao=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codRegiao"]);
				this.codArea=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codArea"]);
				this.codSubCanal=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codSubCanal"]);
				this.codSetor=Funcoes.getInt(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["codSetor"]);
				this.qtFaturada=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["qtFaturada"]);
				this.vlMercLiq=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["vlMercLiq"]);
				this.cpv=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["cpv"]);
				this.frete=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["frete"]);
				this.logistica=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["logistica"]);
				this.descFin=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["descFin"]);
				this.comissao=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["comissao"]);
				this.percCres=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["percCres"]);
				this.icms=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["icms"]);
				this.pis=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["pis"]);
				this.cofins=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["cofins"]);
				this.armazenagem=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["armazenagem"]);
				this.dfMatriz=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["dfMatriz"]);
				this.dfRegional=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["dfRegional"]);
				this.royalt=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["royalt"]);
				this.descFinAdd=Funcoes.getDec(DsLdDadosMargemContribuicao.Tables[0].Rows[0]["descFinAdd"]);
			}
			catch(Exception e)
			{
				Erros.Add( "LdDadosMargemContribuicao.CarregaAtributos: " + e.Message );
				return false;
			}
			return true;
		}
		#endregion

		#region IncluiDados
		/// <summary>
		/// Applies one fixed-width text record taken from drDados["Dados"]. If drDados["Operacao"]
		/// equals "D", the keyed row is deleted; any other value inserts or updates it. drDados
		/// must contain both columns.
		/// </summary>
		public bool IncluiDados(DataRow drDados, string Banco)
		{
			bool Existe = false;

			// The record is fixed-width, and each Substring takes (start, length). For example,
			// codEstabel is characters 0 to 2 (3 wide), serie is 3 to 10 (8 wide), and nrNotaFis
			// is 11 to 26 (16 wide). The key fields end at offset 113, where the second block
			// begins. Changing any width shifts every later offset.
			// codEmitente (53, 10 wide) is no key column, so it is read in the second block.
			try{
				this.codEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,3));
				this.serie = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,8));
				this.nrNotaFis = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(11,16)); 
				this.nrSeqFat= Funcoes.getInt(drDados["Dados"].ToString().Substring(27,10)); 
				this.itCodigo=Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(37,16)); 
				this.serieDocto =Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(63,8)); 
				this.nroDocto=Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(71,16)); 
				this.natOperacao =Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(87,16)); 
				this.sequencia =Funcoes.getInt(drDados["Dados"].ToString().Substring(103,10)); 
			}catch (ArgumentOutOfRangeException){

				// Only a record too short for the key fields ends up here. It is skipped, nothing
				// is written, and the method reports success. Exceptions of other types are not
				// caught by this block.
				return true;
			}


			// Deletion needs only the key block, so the rest of the record is neither parsed nor
			// length-checked.
			if ( drDados["Operacao"].ToString() == "D") { 
				if(! Excluir(Banco))
					return false;
				
				return true;
			}else {
				// Localizar must run before the second block is parsed. On a hit it overwrites
				// every property from the database, and the file values read next then replace the
				// non-key ones. A miss leaves Existe false and an error in Erro, which Incluir
				// clears.
				if (Localizar(Banco)) Existe=true;

				try {
					this.codEmitente =Funcoes.getInt(drDados["Dados"].ToString().Substring(53,10)); 
					// The second block runs from offset 113 to 455: five 10-wide ints, seventeen
					// 16-wide decimal slots, then two 10-wide dates. For example, codCanal
					// occupies 113 to 122 and qtFaturada 163 to 178.
					this.codCanal=Funcoes.getInt(drDados["Dados"].ToString().Substring(113,10));
					this.codRegiao=Funcoes.getInt(drDados["Dados"].ToString().Substring(123,10));
					this.codArea=Funcoes.getInt(drDados["Dados"].ToString().Substring(133,10));
					this.codSubCanal=Funcoes.getInt(drDados["Dados"].ToString().Substring(143,10));
					this.codSetor=Funcoes.getInt(drDados["Dados"].ToString().Substring(153,10));
					this.qtFaturada=Funcoes.getDec(drDados["Dados"].ToString().Substring(163,16));
					this.vlMercLiq=Funcoes.getDec(drDados["Dados"].ToString().Substring(179,16));
					this.descFin=Funcoes.getDec(drDados["Dados"].ToString().Substring(195,16));
					this.descFin=Funcoes.getDec(drDados["Dados"].ToString().Substring(211,16));
					this.cpv=Funcoes.getDec(drDados["Dados"].ToString().Substring(227,16));
					this.frete=Funcoes.getDec(drDados["Dados"].ToString().Substring(243,16));
					this.comissao=Funcoes.getDec(drDados["Dados"].ToString().Substring(259,16));
					this.logistica=Funcoes.getDec(drDados["Dados"].ToString().Substring(275,16));
					this.percCres=Funcoes.getDec(drDados["Dados"].ToString().Substring(291,16));
					this.icms=Funcoes.getDec(drDados["Dados"].ToString().Substring(307,16));
					this.pis=Funcoes.getDec(drDados["Dados"].ToString().Substring(323,16));
					this.cofins=Funcoes.getDec(drDados["Dados"].ToString().Substring(339,16));
					this.armazenagem=Funcoes.getDec(drDados["Dados"].ToString().Substring(355,16));
					this.dfMatriz=Funcoes.getDec(drDados["Dados"].ToString().Substring(371,16));
					this.dfRegional=Funcoes.getDec(drDados["Dados"].ToString().Substring(387,16));
					this.royalt=Funcoes.getDec(drDados["Dados"].ToString().Substring(403,16));
					this.descFinAdd=Funcoes.getDec(drDados["Dados"].ToString().Substring(419,16));
					// The record carries the cancellation date before the emission date, the
					// reverse of the property order.
					this.dtCancela=Funcoes.convData(drDados["Dados"].ToString().Substring(435,10));
					this.dtEmisNota=Funcoes.convData(drDados["Dados"].ToString().Substring(445,10));

				}catch(Exception e){
					// A record shorter than 455 characters fails here, unlike in the key block,
					// and nothing is written. Erro is the same list as Erros.
					this.Erro.Add("LdDadosMargemContribuicao.IncluiDados: "+e.Message.ToString());
					return false;
				}

	
				// When sequencia was 0, a hit has replaced the key properties with those of the
				// first matching row, so Modificar updates that stored row.
				if ( Existe ) {
					if(! Modificar(Banco))
						return false;
				} else {
					if(! Incluir(Banco))
						return false;
				}

				return true;
			}
		}
		#endregion

		#region Propriedades
		public DateTime dtEmisNota
		{
			get{return _dtEmisNota;}
			set{_dtEmisNota = value;}
		}

		public DateTime dtCancela
		{
			get{return _dtCancela;}
			set{_dtCancela = value;}
		}

		public string nrNotaFis
		{
			get{return _nrNotaFis;}
			set{_nrNotaFis = value;}
		}

		public string serie
		{
			get{return _serie;}
			set{_serie = value;}
		}

		public string codEstabel
		{
			get{return _codEstabel;}
			set{_codEstabel = value;}
		}

		public string itCodigo
		{
			get{return _itCodigo;}
			set{_itCodigo = value;}
		}

		public string serieDocto
		{
			get{return _serieDocto;}
			set{_serieDocto = value;}
		}

		public string nroDocto
		{
			get{return _nroDocto;}
			set{_nroDocto = value;}
		}

		public string natOperacao
		{
			get{return _natOperacao;}
			set{_natOperacao = value;}
		}

		public decimal qtFaturada
		{
			get{return _qtFaturada;}
			set{_qtFaturada = value;}
		}

		public decimal vlMercLiq
		{
			get{return _vlMercLiq;}
			set{_vlMercLiq = value;}
		}

		public decimal cpv
		{
			get{return _cpv;}
			set{_cpv = value;}
		}

		public decimal frete
		{
			get{return _frete;}
			set{_frete = value;}
		}

		public decimal logistica
		{
			get{return _logistica;}
			set{_logistica = value;}
		}

		public decimal descFin
		{
			get{return _descFin;}
			set{_descFin = value;}
		}

		public decimal comissao
		{
			get{return _comissao;}
			set{_comissao = value;}
		}

		public decimal percCres
		{
			get{return _percCres;}
			set{_percCres = value;}
		}

		public decimal icms
		{
			get{return _icms;}
			set{_icms = value;}
		}

		public decimal pis
		{
			get{return _pis;}
			set{_pis = value;}
		}

		public decimal cofins
		{
			get{return _cofins;}
			set{_cofins = value;}
		}

		public decimal armazenagem
		{
			get{return _armazenagem;}
			set{_armazenagem = value;}
		}

		public decimal dfMatriz
		{
			get{return _dfMatriz;}
			set{_dfMatriz = value;}
		}

		public decimal dfRegional
		{
			get{return _dfRegional;}
			set{_dfRegional = value;}
		}

		public decimal royalt
		{
			get{return _royalt;}
			set{_royalt = value;}
		}

		public decimal descFinAdd
		{
			get{return _descFinAdd;}
			set{_descFinAdd = value;}
		}

		public int codSetor
		{
			get{return _codSetor;}
			set{_codSetor = value;}
		}

		public int codSubCanal
		{
			get{return _codSubCanal;}
			set{_codSubCanal = value;}
		}

		public int codArea
		{
			get{return _codArea;}
			set{_codArea = value;}
		}

		public int codRegiao
		{
			get{return _codRegiao;}
			set{_codRegiao = value;}
		}

		public int codCanal
		{
			get{return _codCanal;}
			set{_codCanal = value;}
		}

		public int sequencia
		{
			get{return _sequencia;}
			set{_sequencia = value;}
		}

		public int nrSeqFat
		{
			get{return _nrSeqFat;}
			set{_nrSeqFat = value;}
		}

		public int codEmitente
		{
			get{return _codEmitente;}
			set{_codEmitente = value;}
		}

		/// <summary>
		/// Exposes the same list as Erros. Assigning it replaces the list that every method clears
		/// and fills.
		/// </summary>
		public System.Collections.ArrayList Erro
		{
			get{ return Erros;  }
			set{ Erros = value;  }
		}
		#endregion


	}
}
