/*
 * Keeps one ldp_sub_conta row in memory, keyed by the string ScCodigo and holding Descricao, and
 * writes it back through the DbAcesso instance. Localizar or Pesquisa fill the DsSubConta cache.
 * Validar checks that cache before Modificar and checks for a duplicate code before Incluir.
 * IncluiDados decides from a fixed-width line whether to delete, insert or update. Failures return
 * false or null and leave the message in the list exposed by Erro.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;
namespace Tabelas
{
public class SubConta
{
	private string Sql = "";
	private dba.DbAcesso dbAcess = new dba.DbAcesso();
	/// <summary>
	/// Result of the last Localizar or Pesquisa. Modificar's validation needs it to hold at least
	/// one row.
	/// </summary>
	private DataSet DsSubConta = new DataSet();
	private ArrayList Erros = new ArrayList();	
	private Util.Funcoes Funcoes = new Util.Funcoes();

	private string _ScCodigo = "";
	private string _Descricao = "";

	public bool Incluir(string Banco)
	{ 
		Erros.Clear();
		if(!Validar("add",Banco))
			return false;

		Sql = "INSERT INTO ldp_sub_conta (";
		Sql = Sql + "ScCodigo,";
		Sql = Sql + "Descricao";
		Sql = Sql + ")";
		Sql = Sql + "      VALUES ";
		Sql = Sql + "          (";
		Sql = Sql + "@ScCodigo,";
		Sql = Sql + "@Descricao";
		Sql = Sql + ") ";

		dbAcess.addParam("@ScCodigo",ScCodigo);
		dbAcess.addParam("@Descricao",Descricao);

		dbAcess.execQueryUpdate(Sql,Banco);
		// Only the first database error is copied, prefixed with the method name.
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("SubConta.Incluir: "+dbAcess.Erros[0].ToString());
			return false;
		}
		return true;

	}
	public bool Modificar(string Banco)
	{
		Erros.Clear();

		if(!Validar("mod",Banco))
			return false;


		// Only Descricao changes. ScCodigo identifies the row and is not updated.
		Sql = "UPDATE ldp_sub_conta SET ";
		Sql = Sql + "Descricao=@Descricao ";
		Sql = Sql + " WHERE ScCodigo=@ScCodigo ";
			

		dbAcess.addParam("@ScCodigo",ScCodigo);
		dbAcess.addParam("@Descricao",Descricao);
		dbAcess.execQueryUpdate(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("SubConta.Modificar: "+dbAcess.Erros[0].ToString());
			return false;
		}
		return true;

	}
	public bool Excluir(string Banco)
	{
		Erros.Clear();
		if(!Validar("del",Banco))
			return false;


		Sql = " DELETE FROM ldp_sub_conta ";
		Sql = Sql + " WHERE ";
		Sql = Sql + " ScCodigo=@ScCodigo";
			
		dbAcess.addParam("@ScCodigo",ScCodigo);
		dbAcess.execQueryUpdate(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("SubConta.Excluir: "+dbAcess.Erros[0].ToString());
			return false;
		}
		return true;

	}

	/// <summary>
	/// "mod" requires DsSubConta to hold a loaded row. "add" fails if ScCodigo already exists.
	/// "del" and any other status pass without checks.
	/// </summary>
	private bool Validar(string Status,string Banco)
	{
		Erros.Clear();

		DataSet DsVal;

		if ( Status == "mod" )
		{
			if ( DsSubConta.Tables.Count == 0 )
			{
				Erros.Add("SubConta.Validar: O Metodo Localizar deve ser executado antes do Modificar");
				return false;
			}
			if ( DsSubConta.Tables[0].Rows.Count == 0 )
			{
				Erros.Add("SubConta.Validar: SubConta nao encontrado");
				return false;
			}
		}
		if ( Status == "add" )
		{
			DsVal = new DataSet();
			Sql = "SELECT ScCodigo FROM ldp_sub_conta ";
			// ScCodigo is text, so quotes are doubled and null becomes an empty code. For example,
			// ab'c is sent as 'ab''c'.
			Sql = Sql + " WHERE ScCodigo='"+(ScCodigo ?? "").Replace("'","''")+"' ";

			DsVal = dbAcess.execSql(Sql,Banco);
			if ( dbAcess.Erros.Count > 0)
			{
				// Every database error is copied here, without a method prefix.
				Erros.AddRange(dbAcess.Erros);
				return false;
			}
			if ( DsVal.Tables[0].Rows.Count > 0 )
			{
				Erros.Add("SubConta.Validar: SubConta ja cadastrado");
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// Searches by the given code and returns the DataSet, or null on a database error. The
	/// properties are not loaded, but DsSubConta is replaced, which also satisfies the Modificar
	/// check.
	/// </summary>
	public DataSet Pesquisa(string codSubConta,string Banco)
	{  
		Erros.Clear();

		Sql = "SELECT * FROM ldp_sub_conta ";
		Sql = Sql + " WHERE ScCodigo='"+(codSubConta ?? "").Replace("'","''")+"' ";			
		DsSubConta = dbAcess.execSql(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("SubConta.Pesquisar: "+dbAcess.Erros[0].ToString());
			return null;
		}

		return DsSubConta;
	}

	/// <summary>
	/// Returns false on a database error and also when no row matches. IncluiDados treats that case
	/// as a new code.
	/// </summary>
	public bool Localizar(string Banco)
	{
		DsSubConta = new DataSet();
		Erros.Clear();

		Sql = "SELECT * FROM ldp_sub_conta ";
		Sql = Sql + " WHERE ScCodigo='"+(ScCodigo ?? "").Replace("'","''")+"' ";			

		DsSubConta = dbAcess.execSql(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("SubConta.Localizar: "+dbAcess.Erros[0].ToString());
			return false;
		}

		if ( !CarregaAtributos())
			return false;

		return true;
	}
	/// <summary>
	/// Record layout: 0–7 ScCodigo and 8–39 Descricao (32). An upsert needs at least 40 characters,
	/// while a "D" operation needs only the first 8.
	/// </summary>
	public bool IncluiDados(DataRow drDados,string Banco)
	{
		bool ExisteSubConta = false;

		// A line under 8 characters is reported in Erro.
		try
		{
			ScCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,8));
		}
		catch(Exception e)
		{
			Erro.Clear();
			Erro.Add("SubConta.IncluiDados: "+e.Message.ToString());
			return false;
		}
		
		if ( drDados["Operacao"].ToString() == "D")
		{
			if ( !Excluir(Banco) )
				return false;
			return true;
		}


		// The lookup comes before Descricao is parsed, because loading the stored row overwrites
		// Descricao.
		if (Localizar(Banco))
		{
			ExisteSubConta = true;
		}
		try
		{
			Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8,32));
		}
		catch(Exception e)
		{
			Erro.Add("SubConta.IncluiDados: "+e.Message.ToString());
			return false;
		}

		// An existing code goes to Modificar, whose validation relies on the row Localizar just
		// cached.
		if ( !ExisteSubConta )
		{
			if(!Incluir(Banco))
				return false;
		}
		else
		{
			if(!Modificar(Banco))
				return false;
		}
		return true;
	}



	public string ScCodigo
	{
		set
		{
			_ScCodigo = value;
		}
		get
		{
			return _ScCodigo;
		}
	}
	public string Descricao
	{
		set
		{
			_Descricao = value;
		}
		get
		{
			return _Descricao;
		}
	}


	public ArrayList Erro 
	{
		get
		{
			return Erros;
		}
		set
		{
			Erros = value;
		}
	}


    /// <summary>
    /// Copies only the first row of DsSubConta. A missing table, no rows, or a conversion exception
    /// adds a message to Erros and returns false.
    /// </summary>
    private bool CarregaAtributos()
	{
		if ( DsSubConta.Tables.Count == 0 )
		{
			Erros.Add("SubConta.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		if ( DsSubConta.Tables[0].Rows.Count == 0 )
		{
			Erros.Add("SubConta.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		try
		{
			ScCodigo = Funcoes.getString( DsSubConta.Tables[0].Rows[0]["ScCodigo"]);
			Descricao = Funcoes.getString( DsSubConta.Tables[0].Rows[0]["Descricao"]);
		}
		catch(Exception e)
		{
			Erros.Add("SubConta.CarregaAtributos: "+e.Message);
			return false;
		}
		return true;
	}
}
}
