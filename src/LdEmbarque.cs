/*
 * Keeps one row of ldp_ld_embarque in memory as properties, keyed by NrEmbarque, and moves it
 * between the database and a fixed-width import row. Localizar queries by NrEmbarque, and
 * CarregaAtributos copies the first returned row into the properties. Incluir, Modificar and
 * Excluir first run Validar and then bind the properties as parameters on the shared DbAcesso.
 * IncluiDados drives an import: it parses the key, deletes when Operacao is "D", and otherwise
 * uses Localizar's result to choose between insert and update. Failures return false, or null from
 * Pesquisa, with messages left in Erros; Incluir, Modificar, Excluir, Localizar and Pesquisa clear
 * that list first.
 */
using System;
using System.Data;
using dba;
using Util;
using System.Collections;


namespace Tabelas
{
	public class LdEmbarque
	{
		/// <summary>
		/// Holds the text of the statement most recently built. Validar("add") also writes it, so
		/// Incluir assigns its own statement only after Validar returns.
		/// </summary>
		string Sql="";
		/// <summary>
		/// One DbAcesso serves every call on this instance: parameters are added to it before each
		/// execQueryUpdate, and its Erros list is the only signal of failure checked afterwards.
		/// </summary>
		DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Starts with no tables, so Validar("mod") rejects Modificar until Localizar or Pesquisa
		/// has replaced it with a query result.
		/// </summary>
		DataSet  DsLdEmbarque = new DataSet();
		/// <summary>
		/// Collects this class's messages and those copied from DbAcesso, and is exposed through
		/// Erro.
		/// </summary>
		ArrayList Erros = new ArrayList();	
		Funcoes Funcoes = new Funcoes();	

		private int _NrEmbarque = 0;
		private int _FretePago = 0;
		/// <summary>
		/// Not initialized, so it holds DateTime's default value until CarregaAtributos or
		/// IncluiDados assigns it.
		/// </summary>
		private DateTime _DatVencto;
		private string _Observacao = "";
		private decimal _ValFrete = 0;
		private decimal _ValAbat = 0;
		private decimal _Pedagio = 0;
		private decimal _CargaDescarga = 0;
		private decimal _Diarias = 0;
		private decimal _Seguro = 0;
		private decimal _Icms = 0;
		private decimal _Km = 0;

		public decimal Km {
			get{
				return _Km;
			}
			set{
				_Km = value;
			}
		}
		public decimal Icms {
			get{
				return _Icms;
			}
			set{
				_Icms = value;
			}
		}
		public decimal Seguro {
			get{
				return _Seguro;
			}
			set{
				_Seguro = value;
			}
		}
		public decimal Diarias {
			get{
				return _Diarias;
			}
			set{
				_Diarias = value;
			}
		}
		public decimal CargaDescarga {
			get{
				return _CargaDescarga;
			}
			set{
				_CargaDescarga = value;
			}
		}
		public decimal Pedagio {
			get{
				return _Pedagio;
			}
			set{
				_Pedagio = value;
			}
		}
		public string Observacao {
			get{
				return _Observacao;
			}
			set{
				_Observacao = value;
			}
		}
		public int NrEmbarque {
			get{
				return _NrEmbarque;
			}
			set{
				_NrEmbarque = value;
			}
		}
		public int FretePago {
			get{
				return _FretePago;
			}
			set{
				_FretePago = value;
			}
		}
		public DateTime DatVencto {
			get{
				return _DatVencto;
			}
			set{
				_DatVencto = value;
			}
		}
		public decimal ValFrete {
			get{
				return _ValFrete;
			}
			set{
				_ValFrete = value;
			}
		}
		public decimal ValAbat {
			get{
				return _ValAbat;
			}
			set{
				_ValAbat = value;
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
		// A DataSet with no tables and a table with no rows both mean the lookup found nothing, so
		// both give the same message and false.
		if (DsLdEmbarque.Tables.Count == 0)
		{
			Erros.Add("LdEmbarque.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		if (DsLdEmbarque.Tables[0].Rows.Count == 0)
		{
			Erros.Add("LdEmbarque.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		// Only the first row is read. The assignments run in order, so if one conversion throws,
		// the properties set before it keep their new values and the later ones keep their old
		// values.
		try
		{
		NrEmbarque = Funcoes.getInt(DsLdEmbarque.Tables[0].Rows[0]["NrEmbarque"]);
		FretePago = Funcoes.getInt(DsLdEmbarque.Tables[0].Rows[0]["FretePago"]);
		DatVencto = Funcoes.convData(DsLdEmbarque.Tables[0].Rows[0]["DatVencto"]);
		ValFrete = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["ValFrete"]);
		ValAbat = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["ValAbat"]);
		Observacao = Funcoes.getString(DsLdEmbarque.Tables[0].Rows[0]["Observacao"]);
		Pedagio = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["Pedagio"]);
		CargaDescarga = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["CargaDescarga"]);
		Diarias = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["Diarias"]);
		Seguro = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["Seguro"]);
		Icms = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["Icms"]);
		Km = Funcoes.getDec(DsLdEmbarque.Tables[0].Rows[0]["Km"]);
		}
		catch (Exception Exc)
		{
			Erros.Add("LdEmbarque.CarregaAtributos: " + Exc.Message);
			return false;
		}
		return true;

		}

		/*                 
		'_____________________________________________________'
		'Metodo: Incluir                                      ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: inclui o registro da classe LdEmbarque no      '
		'          banco de dados                             '
		'-----------------------------------------------------'
		*/
		public bool Incluir(String Banco)
		{
		Erros.Clear();

		// Validar clears Erros again and, for "add", queries for an existing NrEmbarque. A
		// duplicate stops the insert before any parameter is added.
		if (!Validar("add",Banco)) {return false;}
		Sql = "INSERT INTO ldp_ld_embarque "+
			"(NrEmbarque,FretePago,DatVencto,ValFrete,ValAbat,Observacao,Pedagio,CargaDescarga,Diarias,Seguro,Icms,Km)"+
            "VALUES                 "+
			"(@NrEmbarque,@FretePago,@DatVencto,@ValFrete,@ValAbat,@Observacao,@Pedagio,@CargaDescarga,@Diarias,@Seguro,@Icms,@Km) ";

		// Each parameter name matches a placeholder in Sql, and each value is the current
		// property, so all properties should be set before the call.
		dbAcess.addParam("@NrEmbarque" , NrEmbarque); 
		dbAcess.addParam("@FretePago" , FretePago); 
		dbAcess.addParam("@DatVencto" , DatVencto); 
		dbAcess.addParam("@ValFrete" , ValFrete); 
		dbAcess.addParam("@ValAbat" , ValAbat); 
		dbAcess.addParam("@Observacao" , Observacao); 
		dbAcess.addParam("@Pedagio" , Pedagio); 
		dbAcess.addParam("@CargaDescarga" , CargaDescarga); 
		dbAcess.addParam("@Diarias" , Diarias); 
		dbAcess.addParam("@Seguro" , Seguro); 
		dbAcess.addParam("@Icms" , Icms); 
		dbAcess.addParam("@Km" , Km); 

		dbAcess.execQueryUpdate(Sql,Banco);
		// Only the first DbAcesso message is copied, prefixed with this method's name.
		if (dbAcess.Erros.Count > 0)
		{
			Erros.Add("LdEmbarque.Incluir: " + dbAcess.Erros[0].ToString());
			return false;
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Modificar                                      ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Modifica o registro da classe LdEmbarque no    '
		'          banco de dados                             '
		'-----------------------------------------------------'
		*/
		public bool Modificar(String Banco)
		{
		Erros.Clear();

		// Validar("mod") needs DsLdEmbarque to hold at least one row, which is what a successful
		// Localizar leaves behind.
		if (!Validar("mod",Banco)) {return false;}
		// NrEmbarque appears only in the WHERE clause, so this update cannot change the key. Every
		// other column is overwritten with the current property values.
		Sql = "UPDATE ldp_ld_embarque SET "+
			"FretePago=@FretePago,DatVencto=@DatVencto, "+
            "ValFrete=@ValFrete,ValAbat=@ValAbat,Observacao=@Observacao,Pedagio=@Pedagio,CargaDescarga=@CargaDescarga,Diarias=@Diarias,Seguro=@Seguro,Icms=@Icms,Km=@Km "+
		" WHERE NrEmbarque=@NrEmbarque ";

		dbAcess.addParam("@NrEmbarque" , NrEmbarque); 
		dbAcess.addParam("@FretePago" , FretePago); 
		dbAcess.addParam("@DatVencto" , DatVencto); 
		dbAcess.addParam("@ValFrete" , ValFrete); 
		dbAcess.addParam("@ValAbat" , ValAbat); 
		dbAcess.addParam("@Observacao" , Observacao); 
		dbAcess.addParam("@Pedagio" , Pedagio); 
		dbAcess.addParam("@CargaDescarga" , CargaDescarga); 
		dbAcess.addParam("@Diarias" , Diarias); 
		dbAcess.addParam("@Seguro" , Seguro); 
		dbAcess.addParam("@Icms" , Icms); 
		dbAcess.addParam("@Km" , Km); 
		dbAcess.execQueryUpdate(Sql,Banco);
		if (dbAcess.Erros.Count > 0)
		{
			Erros.Add("LdEmbarque.Modificar: " + dbAcess.Erros[0].ToString());
			return false;
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Excluir                                     ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Exclui o registro da classe LdEmbarque no     '
		'          banco de dados                             '
		'-----------------------------------------------------'
		*/
		public bool Excluir(String Banco)
		{
		Erros.Clear();

		// Validar("del") does nothing beyond clearing Erros, so the delete is sent without first
		// checking that the row exists.
		if (!Validar("del",Banco)) {return false;}
		Sql =  " DELETE FROM ldp_ld_embarque "+
		" WHERE NrEmbarque=@NrEmbarque ";

		// Only the key is bound, because the statement uses nothing else.
		dbAcess.addParam("@NrEmbarque" , NrEmbarque); 

		dbAcess.execQueryUpdate(Sql,Banco);
		if (dbAcess.Erros.Count >0)
		{
			Erros.Add("LdEmbarque.Excluir: " + dbAcess.Erros[0].ToString());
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
		// This local DataSet keeps the duplicate check from replacing DsLdEmbarque, which
		// Modificar's validation depends on.
		DataSet dsLdEmbarque;
		if (Status == "mod")
		{
			if (DsLdEmbarque.Tables.Count == 0)
			{
				Erros.Add("LdEmbarque.Validar: " + "O Metodo Localizar deve ser executado antes do Modificar");
				return false;
			}
			if (DsLdEmbarque.Tables[0].Rows.Count == 0)
			{
				Erros.Add("LdEmbarque.Validar: " + "LdEmbarque nao encontrado");
				return false;
			}
		}
		if (Status == "add")
		{
			dsLdEmbarque = new DataSet();
			// Only NrEmbarque is selected, because the check needs nothing more than whether a row
			// comes back.
			Sql = "SELECT NrEmbarque FROM ldp_ld_embarque " +
				" WHERE NrEmbarque="+NrEmbarque+" ";

			dsLdEmbarque = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count >0)
			{
				// Unlike the other error paths, this one copies every DbAcesso message, without a
				// prefix.
				Erros.AddRange(dbAcess.Erros);
				return false;
			}
			// Any returned row means the key is taken. For example, adding NrEmbarque 123 when a
			// row with 123 exists yields "LdEmbarque ja cadastrado".
			if (dsLdEmbarque.Tables[0].Rows.Count > 0)
			{
				Erros.Add("LdEmbarque.Validar: " + "LdEmbarque ja cadastrado");
				return false;
			}
		}
		return true;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Pesquisa                                    ' 
		'Entrada: codigo do embarque                         ' 
		'Saida: DataSet                                      ' 
		'Descricao: Pesquisa as LdEmbarque no banco de dados       '
		'                                                    '
		'-----------------------------------------------------'
		*/
		public DataSet Pesquisa(String codEmbarque,String Banco)
		{
			Erros.Clear();
			int nrPesquisa;
			// int.TryParse accepts text such as " 42 " as 42 and rejects text such as "12a", so
			// only a parsed integer is written into the SQL text.
			if (!int.TryParse(codEmbarque, out nrPesquisa))
			{
				Erros.Add("LdEmbarque.Pesquisar: Codigo de embarque invalido");
				return null;
			}
			Sql = "SELECT * FROM ldp_ld_embarque " +
				" WHERE NrEmbarque=" + nrPesquisa.ToString() + " ";

			// The result replaces DsLdEmbarque, so it also becomes what Validar("mod") checks. The
			// properties, however, are not loaded from it.
			DsLdEmbarque = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count >0)
			{
				Erros.Add("LdEmbarque.Pesquisar: " + dbAcess.Erros[0].ToString());
				return null;
			}
			return DsLdEmbarque;
		}

		/*                 
		'_____________________________________________________'
		'Metodo: Localizar                                    ' 
		'Entrada: vazio                                      ' 
		'Saida: booleano                                     ' 
		'Descricao: Localiza um LdEmbarque no banco de dados       '
		'                                                    '
		'-----------------------------------------------------'
		*/
		public bool Localizar (String Banco)
		{
			// Discards any earlier result. The query below then replaces it with rows for the
			// current NrEmbarque.
			DsLdEmbarque = new DataSet();
			Erros.Clear();
			Sql = "SELECT * FROM ldp_ld_embarque " +
				" WHERE NrEmbarque="+NrEmbarque+" ";

			DsLdEmbarque = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count >0)
			{
				Erros.Add("LdEmbarque.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			// CarregaAtributos overwrites every property, NrEmbarque included, from the first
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
		'Descricao: Inclui ou Exclui um LdEmbarque no banco local' 
		'                                                    '
		'-----------------------------------------------------'
		*/
		public bool IncluiDados (DataRow drDados,String Banco)
		{
			// Records whether Localizar found the key, which later selects Modificar over Incluir.
			bool bExiste = false;

			// Dados is a fixed-width row. Characters 0-8 hold NrEmbarque. A shorter row is reported
			// in Erro.
			try
			{
				NrEmbarque = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,9));
			}
			catch (Exception Exc)
			{
				Erro.Clear();
				Erro.Add("Ext-LdEmbarque.IncluiDados: " + Exc.Message.ToString());
				return false;
			}

			// Only an uppercase "D" deletes; any other value, including "d", goes on to insert or
			// update. A delete needs only the key, so the rest of Dados is not parsed.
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
			// The layout is FretePago 9-17, DatVencto 18-27 (10 characters), ValFrete 28-31 and ValAbat 32-45.
			// The read at 304 for 14 characters needs a row of at least 318 characters; a shorter
			// row throws ArgumentOutOfRangeException, which is caught below.
			FretePago = Funcoes.getInt(drDados["Dados"].ToString().Substring(9,9));
			DatVencto = Funcoes.convData(drDados["Dados"].ToString().Substring(18,10));
			ValFrete = Funcoes.getDec(drDados["Dados"].ToString().Substring(28,4));
			ValAbat = Funcoes.getDec(drDados["Dados"].ToString().Substring(32,14));
			// Observacao takes 200 characters, 46-245. Pedagio, CargaDescarga and Diarias follow
			// in 10-character slots (246-255, 256-265, 266-275), then Seguro 276-289 and Icms
			// 290-303 in 14-character slots.
			Observacao = Funcoes.getString(drDados["Dados"].ToString().Substring(46,200));
			Pedagio = Funcoes.getDec(drDados["Dados"].ToString().Substring(246,10));
			CargaDescarga = Funcoes.getDec(drDados["Dados"].ToString().Substring(256,10));
			Diarias = Funcoes.getDec(drDados["Dados"].ToString().Substring(266,10));
			Seguro = Funcoes.getDec(drDados["Dados"].ToString().Substring(276,14));
			Icms = Funcoes.getDec(drDados["Dados"].ToString().Substring(290,14));
			Km = Funcoes.getDec(drDados["Dados"].ToString().Substring(304,14));
			}

 			catch (Exception Exc)
			{
				// Unlike the first catch, this one does not clear Erro, so it can still hold the
				// message Localizar left when the key was not found.
				Erro.Add("Ext-LdEmbarque.IncluiDados: " + Exc.Message.ToString());
				return false;
			}
			// Incluir and Modificar clear Erro and run Validar again. Modificar passes validation
			// here because bExiste is true only after Localizar has loaded a row into
			// DsLdEmbarque.
			if (! bExiste)
			{
				if (!Incluir(Banco))
				{
 					return false;
				}
			}
			else
			{
				if (!Modificar(Banco))
				{
 					return false;
				}
			}
			return true;
		}
	}
}
