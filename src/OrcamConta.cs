/*
 * Keeps one row of ldp_orcam_conta in memory as properties: a five-part key (AnoFiscal, EpCodigo,
 * TipoOrcam, CtCodigo, ScCodigo), ContaContabil and twelve VlOrc amounts. Localizar finds the row
 * by the whole key, and CarregaAtributos copies it into the properties. Incluir, Modificar and
 * Excluir run Validar first and then bind the properties as parameters on the shared DbAcesso.
 * IncluiDados imports a fixed-width row: it parses the key, deletes when Operacao is "D", and
 * otherwise uses Localizar's result to choose between insert and update. Failures return false,
 * with messages left in Erros.
 */
using System;
using System.Data;
using dba;
using Util;
using System.Collections;


namespace Tabelas
{
	public class OrcamConta
	{
		/// <summary>
		/// Holds the most recently built statement. Validar("add") writes it too, so Incluir
		/// assigns its own text only after Validar returns.
		/// </summary>
		string Sql="";
		/// <summary>
		/// Shared by every call on this instance. Parameters are added to it before each
		/// execQueryUpdate, and its Erros list is how each method detects a failure.
		/// </summary>
		DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Starts with no tables, so Validar("mod") rejects Modificar until Localizar has replaced
		/// it with a query result.
		/// </summary>
		DataSet  DsOrcamConta = new DataSet();
		ArrayList Erros = new ArrayList();	
		Funcoes Funcoes = new Funcoes();	

		private int _AnoFiscal = 0;
		private int _EpCodigo = 0;
		/// <summary>
		/// The text key parts start as empty strings rather than null.
		/// </summary>
		private string _TipoOrcam = "";
		private string _CtCodigo = "";
		private string _ScCodigo = "";
		private string _ContaContabil = "";
		/// <summary>
		/// VlOrc1 to VlOrc12 are twelve parallel amounts. They are loaded, stored and imported the
		/// same way and differ only in column name and file offset.
		/// </summary>
		private decimal _VlOrc1 = 0;
		private decimal _VlOrc2 = 0;
		private decimal _VlOrc3 = 0;
		private decimal _VlOrc4 = 0;
		private decimal _VlOrc5 = 0;
		private decimal _VlOrc6 = 0;
		private decimal _VlOrc7 = 0;
		private decimal _VlOrc8 = 0;
		private decimal _VlOrc9 = 0;
		private decimal _VlOrc10 = 0;
		private decimal _VlOrc11 = 0;
		private decimal _VlOrc12 = 0;

		public int AnoFiscal {
			get{
				return _AnoFiscal;
			}
			set{
				_AnoFiscal = value;
			}
		}
		public int EpCodigo {
			get{
				return _EpCodigo;
			}
			set{
				_EpCodigo = value;
			}
		}
		public string TipoOrcam {
			get{
				return _TipoOrcam;
			}
			set{
				_TipoOrcam = value;
			}
		}
		public string CtCodigo {
			get{
				return _CtCodigo;
			}
			set{
				_CtCodigo = value;
			}
		}
		public string ScCodigo {
			get{
				return _ScCodigo;
			}
			set{
				_ScCodigo = value;
			}
		}
		public string ContaContabil {
			get{
				return _ContaContabil;
			}
			set{
				_ContaContabil = value;
			}
		}
		public decimal VlOrc1 {
			get{
				return _VlOrc1;
			}
			set{
				_VlOrc1 = value;
			}
		}
		public decimal VlOrc2 {
			get{
				return _VlOrc2;
			}
			set{
				_VlOrc2 = value;
			}
		}
		public decimal VlOrc3 {
			get{
				return _VlOrc3;
			}
			set{
				_VlOrc3 = value;
			}
		}
		public decimal VlOrc4 {
			get{
				return _VlOrc4;
			}
			set{
				_VlOrc4 = value;
			}
		}
		public decimal VlOrc5 {
			get{
				return _VlOrc5;
			}
			set{
				_VlOrc5 = value;
			}
		}
		public decimal VlOrc6 {
			get{
				return _VlOrc6;
			}
			set{
				_VlOrc6 = value;
			}
		}
		public decimal VlOrc7 {
			get{
				return _VlOrc7;
			}
			set{
				_VlOrc7 = value;
			}
		}
		public decimal VlOrc8 {
			get{
				return _VlOrc8;
			}
			set{
				_VlOrc8 = value;
			}
		}
		public decimal VlOrc9 {
			get{
				return _VlOrc9;
			}
			set{
				_VlOrc9 = value;
			}
		}
		public decimal VlOrc10 {
			get{
				return _VlOrc10;
			}
			set{
				_VlOrc10 = value;
			}
		}
		public decimal VlOrc11 {
			get{
				return _VlOrc11;
			}
			set{
				_VlOrc11 = value;
			}
		}
		public decimal VlOrc12 {
			get{
				return _VlOrc12;
			}
			set{
				_VlOrc12 = value;
			}
		}
		/// <summary>
		/// Returns the live list, not a copy. Assigning a new list makes every later method write
		/// its messages into that list.
		/// </summary>
		public ArrayList Erro{
			get {
				return Erros;
			}
			set {
				Erros = value;
			}
		}

		/*                 
		'_____________________________________________________'
		'Metodo: CarregaAtributos                            ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: passa os valores do DataSet para os campos'
		'-----------------------------------------------------'
		*/
		bool CarregaAtributos()
		{
		// A DataSet with no tables and a table with no rows both mean nothing was found, so both
		// produce the same message and false.
		if (DsOrcamConta.Tables.Count == 0)
		{
			Erros.Add("OrcamConta.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		if (DsOrcamConta.Tables[0].Rows.Count == 0)
		{
			Erros.Add("OrcamConta.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		// Only the first row is read. The assignments run in order, so if one conversion throws,
		// the earlier properties keep their new values and the later ones keep their old values.
		try
		{
		AnoFiscal = Funcoes.getInt(DsOrcamConta.Tables[0].Rows[0]["AnoFiscal"]);
		EpCodigo = Funcoes.getInt(DsOrcamConta.Tables[0].Rows[0]["EpCodigo"]);
		TipoOrcam = Funcoes.getString(DsOrcamConta.Tables[0].Rows[0]["TipoOrcam"]);
		CtCodigo = Funcoes.getString(DsOrcamConta.Tables[0].Rows[0]["CtCodigo"]);
		ScCodigo = Funcoes.getString(DsOrcamConta.Tables[0].Rows[0]["ScCodigo"]);
		ContaContabil = Funcoes.getString(DsOrcamConta.Tables[0].Rows[0]["ContaContabil"]);
		VlOrc1 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc1"]);
		VlOrc2 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc2"]);
		VlOrc3 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc3"]);
		VlOrc4 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc4"]);
		VlOrc5 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc5"]);
		VlOrc6 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc6"]);
		VlOrc7 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc7"]);
		VlOrc8 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc8"]);
		VlOrc9 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc9"]);
		VlOrc10 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc10"]);
		VlOrc11 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc11"]);
		VlOrc12 = Funcoes.getDec(DsOrcamConta.Tables[0].Rows[0]["VlOrc12"]);
		}
		catch (Exception Exc)
		{
			Erros.Add("OrcamConta.CarregaAtributos: " + Exc.Message);
			return false;
		}
		return true;

		}

		/*                 
		'_____________________________________________________'
		'Metodo: Incluir                                      ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: inclui o registro da classe OrcamConta no      '
		'          banco de dados                             '
		'-----------------------------------------------------'
		*/
		public bool Incluir(String Banco)
		{
		Erros.Clear();

		// Validar("add") queries for a row with the same five key values and stops the insert if
		// one exists.
		if (!Validar("add",Banco)) {return false;}
		// Columns and placeholders are listed in the same order, eighteen of each: the five key
		// parts, ContaContabil and the twelve amounts.
		Sql = "INSERT INTO ldp_orcam_conta "+
			"(AnoFiscal,EpCodigo,TipoOrcam,CtCodigo,ScCodigo, "+
            "ContaContabil,VlOrc1,VlOrc2,VlOrc3,VlOrc4,VlOrc5, "+
            "VlOrc6,VlOrc7,VlOrc8,VlOrc9,VlOrc10,VlOrc11,VlOrc12)"+
            "VALUES                 "+
			"(@AnoFiscal,@EpCodigo,@TipoOrcam,@CtCodigo,@ScCodigo, "+
            "@ContaContabil,@VlOrc1,@VlOrc2,@VlOrc3,@VlOrc4,@VlOrc5, "+
            "@VlOrc6,@VlOrc7,@VlOrc8,@VlOrc9,@VlOrc10,@VlOrc11,@VlOrc12) ";

		// All values come from the current properties, so all of them should be set before the
		// call.
		dbAcess.addParam("@AnoFiscal" , AnoFiscal); 
		dbAcess.addParam("@EpCodigo" , EpCodigo); 
		dbAcess.addParam("@TipoOrcam" , TipoOrcam); 
		dbAcess.addParam("@CtCodigo" , CtCodigo); 
		dbAcess.addParam("@ScCodigo" , ScCodigo); 
		dbAcess.addParam("@ContaContabil" , ContaContabil); 
		dbAcess.addParam("@VlOrc1" , VlOrc1); 
		dbAcess.addParam("@VlOrc2" , VlOrc2); 
		dbAcess.addParam("@VlOrc3" , VlOrc3); 
		dbAcess.addParam("@VlOrc4" , VlOrc4); 
		dbAcess.addParam("@VlOrc5" , VlOrc5); 
		dbAcess.addParam("@VlOrc6" , VlOrc6); 
		dbAcess.addParam("@VlOrc7" , VlOrc7); 
		dbAcess.addParam("@VlOrc8" , VlOrc8); 
		dbAcess.addParam("@VlOrc9" , VlOrc9); 
		dbAcess.addParam("@VlOrc10" , VlOrc10); 
		dbAcess.addParam("@VlOrc11" , VlOrc11); 
		dbAcess.addParam("@VlOrc12" , VlOrc12); 

		dbAcess.execQueryUpdate(Sql,Banco);
		// Only the first DbAcesso message is copied, prefixed with this method's name.
		if (dbAcess.Erros.Count > 0)
		{
			Erros.Add("OrcamConta.Incluir: " + dbAcess.Erros[0].ToString());
			return false;
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Modificar                                      ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Modifica o registro da classe OrcamConta no    '
		'          banco de dados                             '
		'-----------------------------------------------------'
		*/
		public bool Modificar(String Banco)
		{
		Erros.Clear();

		// Validar("mod") requires DsOrcamConta to hold at least one row, which a successful
		// Localizar leaves behind.
		if (!Validar("mod",Banco)) {return false;}
		// The five key columns appear only in the WHERE clause, so an update never moves a row to
		// another key. ContaContabil and all twelve amounts are overwritten.
		Sql = "UPDATE ldp_orcam_conta SET "+
			"ContaContabil=@ContaContabil,VlOrc1=@VlOrc1,VlOrc2=@VlOrc2, "+
            "VlOrc3=@VlOrc3,VlOrc4=@VlOrc4,VlOrc5=@VlOrc5,VlOrc6=@VlOrc6, "+
            "VlOrc7=@VlOrc7,VlOrc8=@VlOrc8,VlOrc9=@VlOrc9,VlOrc10=@VlOrc10, "+
            "VlOrc11=@VlOrc11,VlOrc12=@VlOrc12 "+
		" WHERE AnoFiscal=@AnoFiscal AND EpCodigo=@EpCodigo AND TipoOrcam=@TipoOrcam "+
		"   AND CtCodigo=@CtCodigo AND ScCodigo=@ScCodigo";

		// All eighteen values are bound, including the five key parts used only by the WHERE
		// clause.
		dbAcess.addParam("@AnoFiscal" , AnoFiscal); 
		dbAcess.addParam("@EpCodigo" , EpCodigo); 
		dbAcess.addParam("@TipoOrcam" , TipoOrcam); 
		dbAcess.addParam("@CtCodigo" , CtCodigo); 
		dbAcess.addParam("@ScCodigo" , ScCodigo); 
		dbAcess.addParam("@ContaContabil" , ContaContabil); 
		dbAcess.addParam("@VlOrc1" , VlOrc1); 
		dbAcess.addParam("@VlOrc2" , VlOrc2); 
		dbAcess.addParam("@VlOrc3" , VlOrc3); 
		dbAcess.addParam("@VlOrc4" , VlOrc4); 
		dbAcess.addParam("@VlOrc5" , VlOrc5); 
		dbAcess.addParam("@VlOrc6" , VlOrc6); 
		dbAcess.addParam("@VlOrc7" , VlOrc7); 
		dbAcess.addParam("@VlOrc8" , VlOrc8); 
		dbAcess.addParam("@VlOrc9" , VlOrc9); 
		dbAcess.addParam("@VlOrc10" , VlOrc10); 
		dbAcess.addParam("@VlOrc11" , VlOrc11); 
		dbAcess.addParam("@VlOrc12" , VlOrc12); 
		dbAcess.execQueryUpdate(Sql,Banco);
		if (dbAcess.Erros.Count > 0)
		{
			Erros.Add("OrcamConta.Modificar: " + dbAcess.Erros[0].ToString());
			return false;
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Excluir                                     ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Exclui o registro da classe OrcamConta no     '
		'          banco de dados                             '
		'-----------------------------------------------------'
		*/
		public bool Excluir(String Banco)
		{
		Erros.Clear();

		// Validar("del") only clears Erros, so the delete is sent without first checking that the
		// row exists.
		if (!Validar("del",Banco)) {return false;}
		// All five key parts must match, so a row that differs in any one of them, for example
		// ScCodigo, is left untouched.
		Sql =  " DELETE FROM ldp_orcam_conta "+
		" WHERE AnoFiscal=@AnoFiscal AND EpCodigo=@EpCodigo AND TipoOrcam=@TipoOrcam "+
		"   AND CtCodigo=@CtCodigo AND ScCodigo=@ScCodigo";

		// Only the five key parts are bound, because the statement uses nothing else.
		dbAcess.addParam("@AnoFiscal" , AnoFiscal); 
		dbAcess.addParam("@EpCodigo" , EpCodigo); 
		dbAcess.addParam("@TipoOrcam" , TipoOrcam); 
		dbAcess.addParam("@CtCodigo" , CtCodigo); 
		dbAcess.addParam("@ScCodigo" , ScCodigo); 

		dbAcess.execQueryUpdate(Sql,Banco);
		if (dbAcess.Erros.Count >0)
		{
			Erros.Add("OrcamConta.Excluir: " + dbAcess.Erros[0].ToString());
			return false;
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Validar                                     ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Valida os atributos de acordo com a opera'
		'          cao (add,mod,del)                          '
		'-----------------------------------------------------'
		*/
		bool Validar(String Status,String Banco)
		{
		// Status selects the check: "mod" tests the loaded DataSet, "add" queries the database,
		// and any other value, including "del", passes.
		Erros.Clear();
		// This local DataSet keeps the duplicate check from replacing DsOrcamConta, which
		// Modificar's validation depends on.
		DataSet dsOrcamConta;
		if (Status == "mod")
		{
			if (DsOrcamConta.Tables.Count == 0)
			{
				Erros.Add("OrcamConta.Validar: " + "O Metodo Localizar deve ser executado antes do Modificar");
				return false;
			}
			if (DsOrcamConta.Tables[0].Rows.Count == 0)
			{
				Erros.Add("OrcamConta.Validar: " + "OrcamConta nao encontrado");
				return false;
			}
		}
		if (Status == "add")
		{
			dsOrcamConta = new DataSet();
			// The numeric key parts are written as they are. The three text parts are quoted and
			// passed through TrataAspas so that a quote inside them stays part of the value:
			// CtCodigo AB'C becomes 'AB''C'.
			Sql = "SELECT AnoFiscal FROM ldp_orcam_conta " +
				" WHERE AnoFiscal="+AnoFiscal+
				"    AND EpCodigo="+EpCodigo+
				"    AND TipoOrcam='"+TrataAspas(TipoOrcam)+"'" +
				"    AND CtCodigo='"+TrataAspas(CtCodigo)+"'" +
				"    AND ScCodigo='"+TrataAspas(ScCodigo)+"' ";

			dsOrcamConta = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count >0)
			{
				// Unlike the other error paths, this one copies every DbAcesso message, without a
				// prefix.
				Erros.AddRange(dbAcess.Erros);
				return false;
			}
			// Any returned row means the full key is already taken, which gives "OrcamConta ja
			// cadastrado".
			if (dsOrcamConta.Tables[0].Rows.Count > 0)
			{
				Erros.Add("OrcamConta.Validar: " + "OrcamConta ja cadastrado");
				return false;
			}
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: TrataAspas                                  ' 
		'Entrada: texto                                      ' 
		'Saida: texto                                        ' 
		'Descricao: duplica as aspas simples do texto        '
		'-----------------------------------------------------'
		*/
		static string TrataAspas(string Valor)
		{
			// A null becomes an empty string, because calling Replace on null would throw.
			if (Valor == null)
			{
				return "";
			}
			// SQL writes a quote inside a literal as two quotes, so O'X becomes O''X, which the
			// query reads back as O'X.
			return Valor.Replace("'", "''");
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Localizar                                    ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Localiza um OrcamConta no banco de dados       '
		'                                                    '
		'-----------------------------------------------------'
		*/
		public bool Localizar (String Banco)
		{
			// Empties the previous result's rows; the assignment below then replaces the DataSet
			// itself with the new query result.
			DsOrcamConta.Clear();
			Erros.Clear();
			// The WHERE clause is built the same way as in Validar("add"), so both match on the
			// same five key values.
			Sql = "SELECT * FROM ldp_orcam_conta " +
				" WHERE AnoFiscal="+AnoFiscal+
				"    AND EpCodigo="+EpCodigo+
				"    AND TipoOrcam='"+TrataAspas(TipoOrcam)+"'" +
				"    AND CtCodigo='"+TrataAspas(CtCodigo)+"'" +
				"    AND ScCodigo='"+TrataAspas(ScCodigo)+"' ";

			DsOrcamConta = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count >0)
			{
				Erros.Add("OrcamConta.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			// CarregaAtributos overwrites every property, including the key parts, from the first
			// returned row. If there is no row, it returns false and leaves its message in Erros.
			if (!CarregaAtributos())
			{
				return false;
			}
			return true;
		}
		/*                 
		'_____________________________________________________'
		'Metodo: IncluiDados                                  ' 
		'Entrada: datarow                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Inclui ou Exclui um OrcamConta no banco local' 
		'                                                    '
		'-----------------------------------------------------'
		*/
		public bool IncluiDados (DataRow drDados,String Banco)
		{
			// Records whether Localizar found the key, which later selects Modificar over Incluir.
			bool bExiste = false;

			// The key is in the first 33 characters: AnoFiscal 0-3, TipoOrcam 4-8, CtCodigo 9-16,
			// EpCodigo 17-24, ScCodigo 25-32. A shorter row is reported in Erro.
			try
			{
				AnoFiscal = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,4));
				TipoOrcam = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(4,5));
				CtCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(9,8));
				EpCodigo = Funcoes.getInt(drDados["Dados"].ToString().Substring(17,8));
				ScCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(25,8));
			}
			catch (Exception Exc)
			{
				Erro.Clear();
				Erro.Add("Ext-OrcamConta.IncluiDados: " + Exc.Message.ToString());
				return false;
			}

			// Only an uppercase "D" deletes; any other value goes on to insert or update. A delete
			// needs only the five key parts, so the rest of Dados is not parsed.
			if (drDados["Operacao"].ToString() == "D")
			{
				if (! Excluir(Banco))
				{
					return false;
				}
 				return true;
			}

			// Localizar runs before the remaining fields are parsed because, on success, it
			// overwrites every property from the stored row; parsing afterwards lets the file
			// values win. When the key is absent, it returns false and leaves its message in Erro.
			if (Localizar(Banco) )
			{
				bExiste = true;
			}

			try{
			// ContaContabil occupies 33-49, and the amounts follow in 12-character slots, with
			// VlOrcN starting at 50 + 12*(N-1). VlOrc5 starts at 98 and VlOrc12 at 182, ending at
			// 193, so the row needs at least 194 characters; otherwise Substring throws and the
			// catch below reports it.
			ContaContabil = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(33,17));
			VlOrc1 = Funcoes.getDec(drDados["Dados"].ToString().Substring(50,12));
			VlOrc2 = Funcoes.getDec(drDados["Dados"].ToString().Substring(62,12));
			VlOrc3 = Funcoes.getDec(drDados["Dados"].ToString().Substring(74,12));
			VlOrc4 = Funcoes.getDec(drDados["Dados"].ToString().Substring(86,12));
			VlOrc5 = Funcoes.getDec(drDados["Dados"].ToString().Substring(98,12));
			VlOrc6 = Funcoes.getDec(drDados["Dados"].ToString().Substring(110,12));
			VlOrc7 = Funcoes.getDec(drDados["Dados"].ToString().Substring(122,12));
			VlOrc8 = Funcoes.getDec(drDados["Dados"].ToString().Substring(134,12));
			VlOrc9 = Funcoes.getDec(drDados["Dados"].ToString().Substring(146,12));
			VlOrc10 = Funcoes.getDec(drDados["Dados"].ToString().Substring(158,12));
			VlOrc11 = Funcoes.getDec(drDados["Dados"].ToString().Substring(170,12));
			VlOrc12 = Funcoes.getDec(drDados["Dados"].ToString().Substring(182,12));
			}

 			catch (Exception Exc)
			{
				// Erro is not cleared here, so it can still hold the message Localizar left when
				// the key was not found.
				Erro.Add("Ext-OrcamConta.IncluiDados: " + Exc.Message.ToString());
				return false;
			}
			// When Localizar found nothing, Incluir inserts the row; Incluir clears Erro and
			// checks again for a duplicate key.
			if (! bExiste)
			{
				if (!Incluir(Banco))
				{
 					return false;
				}
			}
			else
			{
				// Modificar passes validation here because bExiste is true only after Localizar
				// has loaded a row into DsOrcamConta.
				if (!Modificar(Banco))
				{
 					return false;
				}
			}
			return true;
		}
	}
}
