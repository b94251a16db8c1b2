/*
 * Keeps one row of the ldp_embarque table in memory and writes it back to the database. The six
 * properties hold the row's values, and Localizar or Pesquisa fill the DsEmbarque cache. Incluir,
 * Modificar and Excluir send parameterized statements through the shared DbAcesso instance. These
 * five methods clear Erros first, report failure by returning false or null, and leave the message
 * in the list exposed by Erro. IncluiDados drives the whole cycle from one fixed-width text line,
 * choosing delete, insert or update.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;
namespace Tabelas
{
public class Embarque
{
	private string Sql = "";
	private dba.DbAcesso dbAcess = new dba.DbAcesso();
	/// <summary>
	/// Result of the last Localizar or Pesquisa. Validar("mod") reads it to confirm a row exists,
	/// so it must be filled before Modificar.
	/// </summary>
	private DataSet DsEmbarque = new DataSet();
	/// <summary>
	/// Error messages from the latest operation. Erro exposes this same list, and assigning Erro
	/// replaces it.
	/// </summary>
	private ArrayList Erros = new ArrayList();	
	private Util.Funcoes Funcoes = new Util.Funcoes();

	private string _NomeTransp = "";
	private string _Placa = "";
	private string _CodEstabel = "";
	private string _Motorista = "";	
	private int _NrEmbarque = 0;
	private int _Situacao = 0;

	public bool Incluir(string Banco)
	{ 
		Erros.Clear();
		if(!Validar("add",Banco))
			return false;

		Sql = "INSERT INTO ldp_embarque (";
		Sql = Sql + "NrEmbarque,";
		Sql = Sql + "NomeTransp,";
		Sql = Sql + "CodEstabel,";
		Sql = Sql + "Placa,";
		Sql = Sql + "Situacao,";
		Sql = Sql + "Motorista";
		Sql = Sql + ")";
		Sql = Sql + "      VALUES ";
		Sql = Sql + "              (";
		Sql = Sql + "@NrEmbarque,";
		Sql = Sql + "@NomeTransp,";
		Sql = Sql + "@CodEstabel,";
		Sql = Sql + "@Placa,";
		Sql = Sql + "@Situacao,";
		Sql = Sql + "@Motorista";
		Sql = Sql + ") ";

		dbAcess.addParam("@NrEmbarque",NrEmbarque);
		dbAcess.addParam("@NomeTransp",NomeTransp);
		dbAcess.addParam("@CodEstabel",CodEstabel);
		dbAcess.addParam("@Placa",Placa);
		dbAcess.addParam("@Situacao",Situacao);
		dbAcess.addParam("@Motorista",Motorista);

		dbAcess.execQueryUpdate(Sql,Banco);
		// Only the first database error is copied, prefixed with the method name.
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("Embarque.Incluir: "+dbAcess.Erros[0].ToString());
			return false;
		}
		return true;

	}
	public bool Modificar(string Banco)
	{
		Erros.Clear();

		if(!Validar("mod",Banco))
			return false;


		Sql = "UPDATE ldp_embarque SET ";
		Sql = Sql + "NomeTransp=@NomeTransp,";
		Sql = Sql + "CodEstabel=@CodEstabel,";
		Sql = Sql + "Placa=@Placa,";
		Sql = Sql + "Situacao=@Situacao,";
		Sql = Sql + "Motorista=@Motorista ";
		Sql = Sql + " WHERE NrEmbarque=@NrEmbarque ";
			

		dbAcess.addParam("@NrEmbarque",NrEmbarque);
		dbAcess.addParam("@NomeTransp",NomeTransp);
		dbAcess.addParam("@CodEstabel",CodEstabel);
		dbAcess.addParam("@Placa",Placa);
		dbAcess.addParam("@Situacao",Situacao);
		dbAcess.addParam("@Motorista",Motorista);
		dbAcess.execQueryUpdate(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("Embarque.Modificar: "+dbAcess.Erros[0].ToString());
			return false;
		}
		return true;

	}
	public bool Excluir(string Banco)
	{
		Erros.Clear();
		if(!Validar("del",Banco))
			return false;


		Sql = " DELETE FROM ldp_embarque ";
		Sql = Sql + " WHERE ";
		Sql = Sql + " NrEmbarque=@NrEmbarque";
			
		dbAcess.addParam("@NrEmbarque",NrEmbarque);
		dbAcess.execQueryUpdate(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("Embarque.Excluir: "+dbAcess.Erros[0].ToString());
			return false;
		}
		return true;

	}

	/// <summary>
	/// Checks preconditions by Status. "mod" needs DsEmbarque to hold a loaded row. "add" queries
	/// the table and fails if the number already exists. Any other value, such as the "del" used by
	/// Excluir, passes without checks.
	/// </summary>
	private bool Validar(string Status,string Banco)
	{
		Erros.Clear();

		DataSet DsVal;

		if ( Status == "mod" )
		{
			if ( DsEmbarque.Tables.Count == 0 )
			{
				Erros.Add("Embarque.Validar: O Metodo Localizar deve ser executado antes do Modificar");
				return false;
			}
			if ( DsEmbarque.Tables[0].Rows.Count == 0 )
			{
				Erros.Add("Embarque.Validar: Embarque nao encontrado");
				return false;
			}
		}
		if ( Status == "add" )
		{
			DsVal = new DataSet();
			Sql = "SELECT NrEmbarque FROM ldp_embarque ";
			// NrEmbarque is an int, so the quoted literal holds only digits and possibly a minus
			// sign.
			Sql = Sql + " WHERE NrEmbarque='"+NrEmbarque+"' ";

			DsVal = dbAcess.execSql(Sql,Banco);
			if ( dbAcess.Erros.Count > 0)
			{
				// Here every database error is copied, without a method prefix.
				Erros.AddRange(dbAcess.Erros);
				return false;
			}
			if ( DsVal.Tables[0].Rows.Count > 0 )
			{
				Erros.Add("Embarque.Validar: Embarque ja cadastrado");
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// Looks up by the codEmbarque string rather than the NrEmbarque property and does not load the
	/// properties. It still replaces DsEmbarque, which also satisfies the Modificar check. Returns
	/// null on a database error. Quotes are doubled, so 12'3 is sent as '12''3', and null is
	/// treated as an empty code.
	/// </summary>
	public DataSet Pesquisa(string codEmbarque,string Banco)
	{  
		Erros.Clear();

		Sql = "SELECT * FROM ldp_embarque ";
		Sql = Sql + " WHERE NrEmbarque='"+(codEmbarque ?? "").Replace("'","''")+"' ";			
		DsEmbarque = dbAcess.execSql(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("Embarque.Pesquisar: "+dbAcess.Erros[0].ToString());
			return null;
		}

		return DsEmbarque;
	}

	/// <summary>
	/// Queries by the current NrEmbarque and copies the first row into the properties. It returns
	/// false both on a database error and when no row matches, which IncluiDados reads as "not
	/// stored yet".
	/// </summary>
	public bool Localizar(string Banco)
	{
		DsEmbarque = new DataSet();
		Erros.Clear();

		Sql = "SELECT * FROM ldp_embarque ";
		Sql = Sql + " WHERE NrEmbarque='"+NrEmbarque+"' ";			

		DsEmbarque = dbAcess.execSql(Sql,Banco);
		if ( dbAcess.Erros.Count > 0)
		{
			Erros.Add("Embarque.Localizar: "+dbAcess.Erros[0].ToString());
			return false;
		}

		if ( !CarregaAtributos())
			return false;

		return true;
	}
	/// <summary>
	/// Applies one fixed-width record from drDados["Dados"]. drDados["Operacao"] selects delete
	/// ("D"); any other value inserts or updates.
	/// </summary>
	public bool IncluiDados(DataRow drDados,string Banco)
	{
		bool ExisteEmbarque = false;

		// A line shorter than 8 characters is reported in Erro.
		try
		{
			NrEmbarque = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,8));
		}
		catch(Exception e)
		{
			Erro.Clear();
			Erro.Add("Embarque.IncluiDados: "+e.Message.ToString());
			return false;
		}
		
		// Deleting needs only the number, so the rest of the line is not parsed.
		if ( drDados["Operacao"].ToString() == "D")
		{
			if ( !Excluir(Banco) )
				return false;
			return true;
		}


		// The lookup runs before the fields are parsed because CarregaAtributos overwrites every
		// property with the stored values. Parsing afterwards lets the line's values win. A failed
		// lookup leaves a message in Erros until Incluir or Modificar clears it.
		if (Localizar(Banco))
		{
			ExisteEmbarque = true;
		}
		try
		{
			// Offsets: 8–19 NomeTransp (12), 20–29 Placa (10), 30–32 CodEstabel (3), 33–34
			// Situacao (2), 35–59 Motorista (25). A line shorter than 60 characters throws here
			// and is reported in Erro.
			NomeTransp = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8,12));
			Placa = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(20,10));
			CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(30,3));
			Situacao = Funcoes.getInt(drDados["Dados"].ToString().Substring(33,2));
			Motorista = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(35,25));
		}
		catch(Exception e)
		{
			Erro.Add("Embarque.IncluiDados: "+e.Message.ToString());
			return false;
		}

		// When ExisteEmbarque is true, DsEmbarque also holds the found row, which Modificar's
		// validation requires.
		if ( !ExisteEmbarque )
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



	public string Motorista
	{
		set
		{
			_Motorista = value;
		}
		get
		{
			return _Motorista;
		}
	}
	public int NrEmbarque
	{
		set
		{
			_NrEmbarque = value;
		}
		get
		{
			return _NrEmbarque;
		}
	}
	public string NomeTransp
	{
		set
		{
			_NomeTransp = value;
		}
		get
		{
			return _NomeTransp;
		}
	}
	public string CodEstabel
	{
		set
		{
			_CodEstabel = value;
		}
		get
		{
			return _CodEstabel;
		}
	}
	public string Placa
	{
		set
		{
			_Placa = value;
		}
		get
		{
			return _Placa;
		}
	}
	public int Situacao
	{
		set
		{
			_Situacao = value;
		}
		get
		{
			return _Situacao;
		}
	}


	/// <summary>
	/// Returns the Erros list itself. The setter swaps the list, so later Clear and Add calls act
	/// on the assigned one.
	/// </summary>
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
    /// Copies only the first row of DsEmbarque into the properties. A missing table or an empty
    /// result adds a message and returns false. A conversion exception is caught and reported the
    /// same way.
    /// </summary>
    private bool CarregaAtributos()
	{
		if ( DsEmbarque.Tables.Count == 0 )
		{
			Erros.Add("Embarque.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		if ( DsEmbarque.Tables[0].Rows.Count == 0 )
		{
			Erros.Add("Embarque.CarregaAtributos: Nenhum registro foi encontrado");
			return false;
		}
		try
		{
			NrEmbarque = Funcoes.getInt( DsEmbarque.Tables[0].Rows[0]["NrEmbarque"]);
			NomeTransp = Funcoes.getString( DsEmbarque.Tables[0].Rows[0]["NomeTransp"]);
			CodEstabel = Funcoes.getString( DsEmbarque.Tables[0].Rows[0]["CodEstabel"]);
			Placa = Funcoes.getString( DsEmbarque.Tables[0].Rows[0]["Placa"]);
			Situacao = Funcoes.getInt( DsEmbarque.Tables[0].Rows[0]["Situacao"]);
			Motorista = Funcoes.getString( DsEmbarque.Tables[0].Rows[0]["Motorista"]);
		}
		catch(Exception e)
		{
			Erros.Add("Embarque.CarregaAtributos: "+e.Message);
			return false;
		}
		return true;
	}
}
}
